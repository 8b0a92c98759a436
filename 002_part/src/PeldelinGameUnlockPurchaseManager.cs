using UnityEngine;


public static class PeldelinGameUnlockPurchaseManager
{
	#region Constant fields
	
	private	const string	storeKitProductId		= "com.privatro.peldelin.gameunlock";

	// When ID verification fails, we will not allow purchase to be made unless the following number of attempts have been made.
	private	const ushort	maxAllowedStoreKitIdVerifyAttemptFailures	= 6;
	#endregion
	
	private	static decimal	price			= 0.0m;							// This will be set in the success callback
	
	// When ID verification fails, we will not allow purchase to be made unless the following number of attempts have been made.
	// We keep track of this information so we can not bug the player each time they open the app for information the player can't control.
	private static ushort	storeKitIdVerifyAttemptFailureCount	= 0;
	
	#region Private helper methods
	
	private static void DisplayPurchaseManagerError( string errorMessage )
	{
		switch ( Application.platform )
		{
		case RuntimePlatform.IPhonePlayer:
		{
                string alertButtonTitle = LocalizationManager.GetLocalizedString("OK");;
			
			EtceteraBinding.showAlertWithTitleMessageAndButton( null, errorMessage, alertButtonTitle );
			
			break;
		}
		default:
		{
			Debug.LogError( "DisplayPurchaseManagerError has invalid RuntimePlatform" );
			break;
		}
		}
	}
	
	// Private helper methods for ID verification fail check
	private static void IncrementStoreKitIdVerifyAttemptFailureCount()
	{
		storeKitIdVerifyAttemptFailureCount++;
	}
	
	private static void MaxOutStoreKitIdVerifyAttemptFailureCount()
	{
		// Jumping to the maximum stops all further automatic retries at once.
		storeKitIdVerifyAttemptFailureCount = maxAllowedStoreKitIdVerifyAttemptFailures;
	}
	
	private static bool IsStoreKitIdVerifyAttemptFailureCountMaxedOut()
	{
		return ( storeKitIdVerifyAttemptFailureCount >= maxAllowedStoreKitIdVerifyAttemptFailures );
	}
	
	// Execute this method to destroying the warning message 'Field Price is never assigned and will always have its default value'
	private static void DummyMethodNeverUsedOnlyForPriceWarningMessage()
	{
		Debug.Log( price );
	}
	
	#endregion
	
	#region Purchase process success, failed, and error methods, also associated UI locking methods
	
	// Methods to verify game can be purchased (also gets price and lets us know we're connected to iTunes Connect)
	public static void AttemptGameUnlockIdVerification()
	{
		switch ( Application.platform )
		{
		case RuntimePlatform.IPhonePlayer:
		{
			StoreKit.RequestProductData( new string[] { storeKitProductId } );
			
			break;
		}
		default:
		{
			Debug.LogError( "AttemptGameUnlockIdVerification has invalid RuntimePlatform" );
			break;
		}
		}
	}
	
	// Methods to attempt game purchase
	public static void AttemptGameUnlockPurchase()
	{
		// Input is locked before the platform check; on other platforms it is unlocked again
		// straight away.
		WaitForAsyncResponse( true );

		switch ( Application.platform )
		{
		case RuntimePlatform.IPhonePlayer:
		{
			StoreKit.PurchaseProduct( storeKitProductId, 1 );
			
			break;
		}
		default:
		{
			Debug.LogError( "AttemptGameUnlockPurchase has invalid RuntimePlatform" );
			WaitForAsyncResponse( false );
			break;
		}
		}
	}

	// Some platforms can't put a purchase request over the screen and need a real menu option that causes a jump through or into an input locked 
	// popup - the following function is here so that we can easily determine whether to show the 'Unlock' menu option that jumps us far right
	// to the unlock button. All platforms will let you see the 'Software Info' screen.
	public static bool IsRuntimePlatformLockedUntilPurchase()
	{
		return ( Application.platform == RuntimePlatform.IPhonePlayer );
	}
	
	public static void WaitForAsyncResponse( bool wait )
	{
		// Input stays disabled until a success or error callback calls this with false. Android
		// shows no activity indicator.
		InputManager.SetInputEnabled( !wait );
		
		switch ( Application.platform )
		{
		case RuntimePlatform.Android:
		{
			break;
		}
		case RuntimePlatform.IPhonePlayer:
		{
			if ( wait )
			{
				EtceteraBinding.showBezelActivityViewWithLabel( string.Empty );
			}
			else
			{
				EtceteraBinding.hideActivityView();
			}
			
			break;
		}
		default:
		{
			break;
		}
		}
	}
	
	// Methods for success, failure, and error status (for device communication failure or failure to get price from Apple)
	public static void GameUnlockIdVerificationSuccess ( decimal _price )
	{
		// iTunes verified ID and returned pricing info.
		price = _price;
	}
	
	public static void GameUnlockIdVerificationFailed()
	{
		// We should never hit this unless the ID doesn't match what we have on file in iTunesConnect OR we're not hosting our game in 'Ready For Sale' status.
		// Beware of the first condition since the ID is stored in a hard to read numeric format.
		
		if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// Maxed out first so the error handler below neither increments nor retries.
			MaxOutStoreKitIdVerifyAttemptFailureCount();
		}
		
		GameUnlockIdVerificationError( LocalizationManager.GetLocalizedString( "PurchProcError_IdVerifFail" ) );
	}
	
	public static void GameUnlockIdVerificationError( string errorString )
	{
		// Technical issue with communicating to iTunes, remove as much outside info from the error message as possible (to avoid users expecting what they shouldn't, such as AppStore access - you can only access our AppStore if you're an employee)
		string errorMessage = string.Format( "{0}{1}{2}{3}", LocalizationManager.GetLocalizedString( "PurchProcError_IdVerifError" ), System.Environment.NewLine, System.Environment.NewLine, errorString );
		
		// On iPhone the message is built but never shown; only other platforms display it.
		if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// Increments only while under the maximum, so the count never passes 6.
			if ( false == IsStoreKitIdVerifyAttemptFailureCountMaxedOut() )
			{
				IncrementStoreKitIdVerifyAttemptFailureCount();
			}
			
			if ( false == IsStoreKitIdVerifyAttemptFailureCountMaxedOut() )
			{
				AttemptGameUnlockIdVerification();
			}
		}
		else
		{
			DisplayPurchaseManagerError( errorMessage );
		}
	}
	
	/// <summary>
	/// Both branches confirm the transaction; only a locked game is unlocked and may change screen.
	/// </summary>
	public static void GameUnlockPurchaseSuccess ( string transactionId )
	{
		WaitForAsyncResponse( false );
		
		if ( GameSaveManager.IsGameLocked() )
		{
			GameSaveManager.UnlockFullGame();
			
			// If there's a failure below, purchase will invalidate from Apple - should not happen because purchase was successful and
			// verified by Apple right before/as 'OnSKPaymentTransactionSucceeded' triggered.
			StoreKit.ConfirmPurchaseProcessed( transactionId );
			
			// The screen changes only if the main menu was opened before; GameLaunchManager sets
			// this flag when startup goes straight to puzzle complete.
			if ( MainMenuStartup.hasOpenedBefore )
			{
				GameManager.SetPrimaryGameScreen( Globals.GetProperLevelSelectScreen() );
			}
		}
		else
		{
			StoreKit.ConfirmPurchaseProcessed( transactionId );
		}
	}
	
	public static void GameUnlockPurchaseError ( string errorString )
	{
		WaitForAsyncResponse( false );
		
		// Technical issue with communicating to iTunes, remove as much outside info from the error message as possible (to avoid users expecting what they shouldn't, such as AppStore access - you can only access our AppStore if you're an employee)
		string errorMessage = string.Format( "{0}{1}{2}{3}", LocalizationManager.GetLocalizedString( "PurchProcError_PurchaseError" ), System.Environment.NewLine, System.Environment.NewLine, errorString );		

		DisplayPurchaseManagerError( errorMessage );
	}
	
	#endregion
}
