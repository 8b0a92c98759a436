// Stand-in for the StoreKit in-app purchase plug-in: a store where the game is never bought.
// Product requests answer with a priced product, purchases fail as not allowed, unless a test asks
// for one success through NextPurchaseSucceeds. Answers reach the callback at once.
using System.Collections.Generic;
using UnityEngine;

public enum SKErrorCode
{
    UNKNOWN,
    PAYMENT_CANCELLED,
    PAYMENT_NOT_ALLOWED
}

public class SKProduct
{
    public decimal price;
}

public interface StoreKitCallbackInterface
{
    void ProductDataRequestSuccessful(SKProduct[] productInfo, string[] invalidProductIds);
    void ProductDataRequestFailed(SKErrorCode errorCode, string errorString);
    void PurchaseSuccessful(string transactionId, string productId, uint quantity);
    void PurchaseFailed(string productId, uint quantity, SKErrorCode errorCode, string errorString);
    void PreviouslyCompletedTransactionsRequestSuccessful(string[] productIds, uint[] quantities);
    void PreviouslyCompletedTransactionsRequestFailed(string[] productIds, uint[] quantities, SKErrorCode errorCode, string errorString);
}

public static class StoreKit
{
    // Price given to every product.
    public static decimal ProductPrice = 0.99m;

    // Only tests set this: the next purchase succeeds once, then it goes back to false.
    public static bool NextPurchaseSucceeds { get; set; }

    // Transaction ids the game confirmed as processed.
    public static readonly List<string> ConfirmedTransactions = new List<string>();

    static StoreKitCallbackInterface callback;
    static int transactionCount;

    public static void Init(StoreKitCallbackInterface cb)
    {
        callback = cb;
    }

    public static void RequestProductData(string[] productIds)
    {
        Debug.Log("StoreKit: product data requested for " + string.Join(", ", productIds));
        SKProduct[] products = new SKProduct[productIds.Length];
        for (int i = 0; i < productIds.Length; i++)
        {
            products[i] = new SKProduct { price = ProductPrice };
        }
        if (callback != null)
        {
            callback.ProductDataRequestSuccessful(products, new string[0]);
        }
    }

    public static void PurchaseProduct(string productId, int quantity)
    {
        Debug.Log("StoreKit: purchase asked for " + productId + " x" + quantity);
        bool succeed = NextPurchaseSucceeds;
        NextPurchaseSucceeds = false;
        if (callback == null)
        {
            return;
        }
        if (succeed)
        {
            transactionCount++;
            callback.PurchaseSuccessful("transaction-" + transactionCount, productId, (uint)quantity);
        }
        else
        {
            callback.PurchaseFailed(productId, (uint)quantity, SKErrorCode.PAYMENT_NOT_ALLOWED, "Purchases are not allowed on this device.");
        }
    }

    public static void ConfirmPurchaseProcessed(string transactionId)
    {
        Debug.Log("StoreKit: purchase processed " + transactionId);
        ConfirmedTransactions.Add(transactionId);
    }
}
