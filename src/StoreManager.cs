/*
 * Singleton that starts in-app purchases and applies their rewards to the saved data. CustomAwake
 * initializes a private StoreUtil, which subscribes to Unibiller and starts it, and then sets the
 * product id prefix. Each purchase is addressed by appending an index to that prefix. Restored
 * transactions come back through StoreUtil and grant Factor 2 if index 7 was ever bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : CustomUnitySingletonPersistent<StoreManager>
{
	private readonly StoreUtil storeUtil = new StoreUtil();
	
	[HideInInspector]	
	public string CoinPacksName;
	
	
	protected override void CustomAwake()
	{
		base.CustomAwake();
		storeUtil.initialize();
		CoinPacksName = "com.calnenia.cavemanclash.coinpack0";	
	}

	public void onTransactionsRestored( bool result )
	{
		// A failed restore changes nothing; otherwise a purchase count above zero for index 7 sets
		// Factor to 2 and turns ads off.
		if(!result)
		  return;
		if (Unibiller.GetPurchaseCount(
                Unibiller.GetPurchasableItemById(CoinPacksName+7)) > 0) 
		{	
			CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor = 2;
			MyAnalytics.GoogleSendEvent("IAP","Restored",CoinPacksName + 7);
			CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.AdsEnabled = false;
        }
	}
    
	/// <summary>
	/// If StoreUtil has not finished initializing, the request returns without calling either
	/// callback, so no reward and no failure handling run. value is the amount added for coin and
	/// health packs and is ignored for indices 4 and 7.
	/// </summary>
	public void buyCoinPack(int index,int value)
	{ 
		print ("Buying coinpack with index : " + index);
		storeUtil.initiatePurchaseAction(CoinPacksName + index, 
			(PurchasableItem purchasableItem) => { 
				MyAnalytics.GoogleSendEvent("IAP","Bought",CoinPacksName + index);
				// Every successful purchase turns ads off, whatever the index.
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.AdsEnabled = false;
				switch( index )
				{
					case 0:
						CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += value;
						GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						break;
					case 1:
						CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += value;
						GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						break;
					case 2:
						CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += value;
						GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						break;
					case 3:
						CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += value;
						GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						break;
					case 4:
						// Index 4 pays out only on Android, and indices 6 and 7 only on iPhone; on
						// other platforms these cases grant nothing beyond disabling ads.
						if(Application.platform == RuntimePlatform.Android)
						{
							CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor = 2;
							GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						}
						break;
					case 5:
						// Index 5 adds value to Health and calls SaveCaveman on the scene's
						// SaveCavemanScript.
						CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Health += value;
						GameObject.FindObjectOfType<SaveCavemanScript>().SaveCaveman();
						break;						
					case 6:
						if(Application.platform == RuntimePlatform.IPhonePlayer)
						{
							CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += value;
							GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						}
						break;						
					case 7:
						if(Application.platform == RuntimePlatform.IPhonePlayer)
						{
							CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor = 2;
							GameObject.FindObjectOfType<ShopManager>().RefreshItemList();
						}	
						break;					
					
				}
				
				print ("BOUGHT WITH SUCCESS pack : " + index); 
			},
			(Unibill.PurchaseFailedEvent  failedEvent ) => {
				print ("FAILED TO BUY"); 
	     		// Only a failed index-5 purchase stops the SaveCavemanScript timer.
	     		if(index == 5)
					GameObject.FindObjectOfType<SaveCavemanScript>().StopTimer();
			 }
		);
	}
}
