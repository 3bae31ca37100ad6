/*
 * Starts the Heyzap ad SDK, prefetches an incentivized ad under the "default" tag, and installs
 * one display listener. The listener turns ad states into static events: "show" freezes game time
 * and raises OnShowAd, "hide" restores time, fetches the next ad and raises OnHideAd, and a
 * completed view raises OnCollectReward. Failed, incomplete and hidden ads are also sent to
 * analytics.
 */
using UnityEngine;
using System;


public class MyAdMobManager : CustomUnitySingletonPersistent<MyAdMobManager>  
{
	//++++++++ EVENTS +++++++++;
	public static event EventHub.SimpleTransmitter OnCollectReward;
	public static event EventHub.SimpleTransmitter OnHideAd;
	public static event EventHub.SimpleTransmitter OnShowAd;
	public static event EventHub.SimpleTransmitter OnClickAd;
	
	#region EventHandlers
	
	/// <summary>
	/// Kept in a static field so the delegate handed to the SDK stays referenced.
	/// </summary>
	static HZIncentivizedAd.AdDisplayListener listener;
	
	
	#endregion
	
	void Start () 
	{
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		
		
		HZIncentivizedAd.fetch("default");
		
		// States arrive as strings. Each check is separate, so a state matching none does nothing.
		listener= (adState, adTag) => 
		{
			if (adState.Equals("show")) 
			{
					// Setting timeScale to 0 halts time-scaled gameplay while the ad covers the
					// game.
					Time.timeScale = 0.0f;
					if(OnShowAd != null)
						OnShowAd();
					
			} 
			if(adState.Equals("hide")) 
			{
				AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Hide", adTag);
				
				// Fetches the next ad as soon as one closes, so one is ready for the next request.
				HZIncentivizedAd.fetch("default");
				Time.timeScale = 1.0f;
				if(OnHideAd != null)
					OnHideAd();
			} 
			if (adState.Equals("click")) 
			{
				if(OnClickAd != null)
					OnClickAd();
				
			} 
			if (adState.Equals("failed")) 
			{
				AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Failed", adTag);
				
				
			} 
			if (adState.Equals("incentivized_result_complete")) 
			{
				// Only a completed view raises OnCollectReward. Incomplete views are just logged.
				if(OnCollectReward != null)
					OnCollectReward();
				
			} 
			if (adState.Equals("incentivized_result_incomplete")) 
			{
				AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Incompleted", adTag);
			} 

		}; 
		
		HZIncentivizedAd.setDisplayListener(listener);
	
	}
	 
	private void OnInterstitialLeftApplication()
	{
		
	}
	private void OnInterstitialsFailedLoading()
	{
		
	}
	private void OnInterstisialsLoaded()
	{
		
	}
	private void OnInterstisialsOpen()
	{
		
	}
	private void OnInterstisialsClosed()
	{
		
	}
	
}
