/*
 * Singleton that asks the player to rate the app through a native popup on Android or iPhone. It
 * does this only while the PlayerPrefs flag app_rated is still 0, and other platforms get no
 * popup.
 */
using UnityEngine;
using UnionAssets.FLE;

public class RateThisApp : CustomUnitySingletonPersistent<RateThisApp> 
{
	public void rateThisApp() 
	{
		string title = "Please Rate our App";
		string message = "If you have enjoyed the story so far please rate this app.";
		string url = "market://details?id=com.calnenia.cavemanclash";
		if (PlayerPrefs.GetInt("app_rated",0) == 0)
		{
			if (Application.platform == RuntimePlatform.Android)
			  {
			  	 	AndroidRateUsPopUp p = AndroidRateUsPopUp.Create(title, message, url);
					p.addEventListener ("complete", OnRatePopUpClose);
	
			   }
			
			 if(Application.platform == RuntimePlatform.IPhonePlayer) 
			 {
			 	
				IOSRateUsPopUp p = IOSRateUsPopUp.Create(title, message);
				p.addEventListener ("complete", OnRatePopUpClose);
				
			   }
		}
	}
	
	void OnRatePopUpClose(CEvent e) {
		  if(e.dispatcher is AndroidRateUsPopUp) {
			((AndroidRateUsPopUp) e.dispatcher).removeEventListener ("complete", OnRatePopUpClose);
		}

		
		  if(e.dispatcher is IOSRateUsPopUp) {
			((IOSRateUsPopUp) e.dispatcher).removeEventListener ("complete", OnRatePopUpClose);
		}	
		
	  // Any result other than REMIND sets app_rated to 1, so later calls show nothing; REMIND
	  // leaves it at 0 so the prompt can appear again.
	  string eventType = e.data.ToString();
	
	  if (eventType != "REMIND")
			 PlayerPrefs.SetInt("app_rated",1);
		
	}
}
