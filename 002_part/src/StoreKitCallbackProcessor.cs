/*
 * Relays store callbacks to the game-unlock purchase manager. On Awake it registers itself with
 * StoreKit.Init so the store reports back to this component. Product-data results become a
 * verification success carrying the first product's price, a verification failure or an error.
 * Purchase results become a success with the transaction id or an error. A cancelled or disallowed
 * purchase is not shown as an error and only ends the wait for an async response. Both
 * restore-transaction callbacks do nothing.
 */
using UnityEngine;

public class StoreKitCallbackProcessor : MonoBehaviour, StoreKitCallbackInterface
{
	# region MonoBehaviour methods
	private void Awake()
	{
		StoreKit.Init(this);
	}
	# endregion

	# region StoreKitCallbackInterface methods
	public void ProductDataRequestSuccessful(SKProduct[] productInfo, string[] invalidProductIds)
	{
		// Only the first product's price is used; an empty array, such as when every requested id
		// came back invalid, counts as a failed verification.
		if(productInfo.Length > 0)
			PeldelinGameUnlockPurchaseManager.GameUnlockIdVerificationSuccess(productInfo[0].price);
		else
			PeldelinGameUnlockPurchaseManager.GameUnlockIdVerificationFailed();
	}
	
	public void ProductDataRequestFailed(SKErrorCode errorCode, string errorString)
	{
		PeldelinGameUnlockPurchaseManager.GameUnlockIdVerificationError(errorString);
	}
	
	public void PurchaseSuccessful(string transactionId, string productId, uint quantity)
	{
		PeldelinGameUnlockPurchaseManager.GameUnlockPurchaseSuccess(transactionId);
	}
	
	public void PurchaseFailed(string productId, uint quantity, SKErrorCode errorCode, string errorString)
	{
		// Cancelled or disallowed payments skip the error message and only call
		// WaitForAsyncResponse(false).
		if(IsErrorDisplayedForSKErrorCode(errorCode))
			PeldelinGameUnlockPurchaseManager.GameUnlockPurchaseError(errorString);
		else
			PeldelinGameUnlockPurchaseManager.WaitForAsyncResponse(false);
	}
	
	public void PreviouslyCompletedTransactionsRequestSuccessful(string[] productIds, uint[] quantities)
	{

	}
	
	public void PreviouslyCompletedTransactionsRequestFailed(string[] productIds, uint[] quantities, SKErrorCode errorCode, string errorString)
	{

	}
	# endregion

	//If the error code does not correspond to either the customer cancelling the purchase, or device/account being restricted/disabled
	//the error message should be displayed out.
	private static bool IsErrorDisplayedForSKErrorCode(SKErrorCode errorCode)
	{
		// True for every code except PAYMENT_CANCELLED and PAYMENT_NOT_ALLOWED.
		return errorCode != SKErrorCode.PAYMENT_CANCELLED && (errorCode != SKErrorCode.PAYMENT_NOT_ALLOWED);
	}
}
