/*
 * Adapter over the Unibiller billing API. initialize subscribes permanent logging and analytics
 * handlers once and starts the biller; onInitialised then marks the store ready on SUCCESS or
 * SUCCESS_WITH_ERRORS. initiatePurchaseAction attaches one-shot handlers around a single purchase
 * and forwards the outcome to the caller's callbacks. Restored transactions are passed to the
 * StoreManager singleton, and purchase requests made before readiness are dropped.
 */
using System;
using UnityEngine;

public class StoreUtil
{
	private bool    isInitialized;
	private bool    addCallbacks;
	
	
	public StoreUtil()
	{
				
	}
	
	public void initialize()
	{
		// addCallbacks stops repeated calls from subscribing the handlers twice, which would log
		// and report each event twice, and from initializing the biller again.
		if (!this.addCallbacks)
		{
			this.addCallbacks = true;
			Unibiller.onPurchaseComplete += onPurchaseComplete;
			Unibiller.onPurchaseFailed += onPurchaseFailed;
			Unibiller.onPurchaseRefunded += onPurchaseRefunded;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
			Unibiller.onBillerReady += onInitialised;
			Unibiller.onPurchaseDeferred += onPurchaseDeferred;
			Unibiller.Initialise();
		}
	}
	
	private void onInitialised(UnibillState result)
	{
		// Any other state leaves isInitialized false, so every later purchase request returns
		// immediately.
		isInitialized = result == UnibillState.SUCCESS_WITH_ERRORS || result == UnibillState.SUCCESS;
	}

	private void onPurchaseCancelled (PurchasableItem purchasableItem)
	{
		Debug.Log ("Custom Purchase Event: onPurchaseCancelled " + purchasableItem.Id );
	}

	/// <summary>
	/// Runs for every completed purchase, alongside any handler added by initiatePurchaseAction. It
	/// sends a Google Analytics transaction hit with the item id, a store label chosen by platform,
	/// the item's currency and zero amounts.
	/// </summary>
	private void onPurchaseComplete (PurchasableItem purchasableItem)
	{
		
		Debug.Log ("Custom Purchase Event: onPurchaseComplete " + purchasableItem.Id);
		
        double _itemRealPrice = 0.0d;
		if(Application.platform == RuntimePlatform.Android)
		{
			 switch(purchasableItem.Id) 
	      {  
	        case("com.calnenia.cavemanclash.coinpack00"):
	            _itemRealPrice = 99d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack01"):
	            _itemRealPrice = 485d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack02"):
	            _itemRealPrice = 1748d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack03"):
	            _itemRealPrice = 4371d;
	            break;	
	         case("com.calnenia.cavemanclash.coinpack04"):
	            _itemRealPrice = 485d;
	            break;		                        
	       }
	       GoogleAnalytics.Client.SendTransactionHit(purchasableItem.Id,"GooglePlay",purchasableItem.isoCurrencySymbol,0,0,0);	
		}
        if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 switch(purchasableItem.Id) 
	      {  
	        case("com.calnenia.cavemanclash.coinpack06"):
	            _itemRealPrice = 1260d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack07"):
	            _itemRealPrice = 350d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack00"):
	            _itemRealPrice = 70d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack01"):
	            _itemRealPrice = 350d;
	            break;
	         case("com.calnenia.cavemanclash.coinpack03"):
	            _itemRealPrice = 3150d;
	            break;		                        
	       }
		  GoogleAnalytics.Client.SendTransactionHit(purchasableItem.Id,"AppStore",purchasableItem.isoCurrencySymbol,0,0,0);
		}
	}

private void onPurchaseFailed (Unibill.PurchaseFailedEvent  obj) 
{
	Debug.Log ("Custom Purchase Event: onPurchaseFailed " + obj.Reason);
}

private void onPurchaseRefunded (PurchasableItem purchasableItem)
{
	Debug.Log ("Custom Purchase Event: onPurchaseRefunded " + purchasableItem.Id);
 }
 
 private void onPurchaseDeferred (PurchasableItem purchasableItem)
 {
	Debug.Log ("Custom Purchase Event: onPurchaseDeferred " + purchasableItem.Id);
 }
	
	/// <summary>
	/// deferred is optional, but complete and failed are invoked without a null check, so callers
	/// must pass both.
	/// </summary>
	public void initiatePurchaseAction(string purchasableId, Action<PurchasableItem> complete, Action<Unibill.PurchaseFailedEvent > failed, Action<PurchasableItem> deferred = null)
	{
		if (!isInitialized)
			return;

		Debug.Log ("Custom Purchase Event: initiatePurchaseAction " + purchasableId);
		// Each handler variable is declared null before its lambda is assigned so the lambda can
		// refer to itself and unsubscribe. The -= works because it removes the same delegate
		// instance that += added.
		Action<PurchasableItem> onPurchaseComplete =  null;
		onPurchaseComplete = (PurchasableItem purchasableItem) => 
		{ 
				Debug.Log ("Active Purchase Event: onPurchaseComplete " + purchasableItem.Id + " " + onPurchaseComplete);
				Unibiller.onPurchaseComplete -= onPurchaseComplete;
				complete(purchasableItem); 
		};
		// These handlers catch the next event of each kind for any product: the complete handler
		// stays attached until a purchase completes or fails (so a later purchase does not grant
		// this one as well), the failed one until a purchase fails.
		Unibiller.onPurchaseComplete += onPurchaseComplete;

		
		Action<Unibill.PurchaseFailedEvent > onPurchaseFailed =  null;
		onPurchaseFailed = (Unibill.PurchaseFailedEvent  purchasableItem) => 
		{ 
				Debug.Log ("Active Purchase Event: onPurchaseFailed " + purchasableItem.Reason);
				Unibiller.onPurchaseFailed -= onPurchaseFailed;
				Unibiller.onPurchaseComplete -= onPurchaseComplete;
				failed(purchasableItem); 
		};
		Unibiller.onPurchaseFailed += onPurchaseFailed;

		Action<PurchasableItem> onPurchaseDeferred =  null;
		onPurchaseDeferred = (PurchasableItem purchasableItem) => 
		{ 
			
				Debug.Log ("Active Purchase Event: onPurchaseDeferred " + purchasableItem.Id);
				// A deferral detaches only this handler; the complete and failed handlers stay
				// attached and fire if the purchase is later approved or rejected.
				Unibiller.onPurchaseDeferred -= onPurchaseDeferred;
				if (deferred != null)
					deferred(purchasableItem); 
				Debug.Log(purchasableItem.localizedTitle + " is waiting approval");
		};
		Unibiller.onPurchaseDeferred += onPurchaseDeferred;

		// All handlers are attached before the request, so an event raised during the call is not
		// missed.
		Unibiller.initiatePurchase(purchasableId);
	}


	private void onTransactionsRestored (bool result)
	{
		Debug.Log ("Custom Purchase Event: onTransactionsRestored " + result);
		// StoreManager applies any restored Factor and ad changes.
		CustomUnitySingletonPersistent<StoreManager>.Instance.onTransactionsRestored(result);
	}
}
