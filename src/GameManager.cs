/*
 * Handles local notifications for energy and the superweapon around app pauses. On start it clears
 * pending notifications and, on Android, checks whether a notification launched the app. On pause,
 * CreateNotifications reads the saved energy and cooldown from DataStorage and schedules reminders
 * for when they are full or ready again. On resume it cancels them again.
 */
using UnityEngine;
using System;
public class GameManager : CustomUnitySingletonPersistent<GameManager> {
	
	
	
	[HideInInspector]
	public Notification[] notifications;
	
	
	
	[HideInInspector]
	public string[] game_message;
	 void Start()
	 {
		  game_message= new string[3];
		  game_message[0] = "Caveman is getting bored";
		  game_message[1] = "Caveman is getting bored 2 ";
		  game_message[2] = "Caveman is getting bored 3 ";
	
	   if(Application.platform == RuntimePlatform.Android)
	   {

		  // Clears reminders left from the last session before anything new is scheduled.
		  AndroidNotificationManager.instance.CancelAllLocalNotifications();
		  AndroidNotificationManager.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		  // The handler is subscribed before the request, so the loaded ID is not missed.
		  AndroidNotificationManager.instance.LocadAppLaunchNotificationId();
	   }
	   if(Application.platform == RuntimePlatform.IPhonePlayer)
	   {
		   IOSNotificationController.instance.CancelAllLocalNotifications();
		   IOSNotificationController.instance.OnNotificationScheduleResult += OnNotificationScheduleResult;
	   }
		
	}
	private void OnNotificationIdLoaded(int notificationid) {
	   
		// -1 is treated as "not opened from a notification". Any other ID is reported as entering
		// from the energy reminder.
		if(notificationid != -1)
		{
		   	MyAnalytics.GoogleSendEvent("LocalNotifications","Entered game from","Energy fully recharged");
		}
	}
	private void OnNotificationScheduleResult(ISN_Result res) {
		
		// Unsubscribes on its first call, so only one scheduling result after Start is logged.
		IOSNotificationController.instance.OnNotificationScheduleResult -= OnNotificationScheduleResult;
	   
		if(!res.IsSucceeded) {
					Debug.LogError("IOS Scheduling local notif error");
				}
	}
	void OnApplicationPause(bool pauseStatus) 
    {
	
	    // Pausing schedules reminders, and resuming cancels them so none fire while the game is
	    // open.
	    if(pauseStatus)
	    {
		CreateNotifications();
	    }
	    else
	    {
		AndroidNotificationManager.instance.CancelAllLocalNotifications();
		IOSNotificationController.instance.CancelAllLocalNotifications();
	    }
	}
	
	public void CreateNotifications()
	{
	     
	    
	    print(" ===== CREEZ NOTIFICARI BITCHES ===== ");
	    
	    /* If the energy is not full, let the app recharge and then use a notification to announce it */
	    if(CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Energy < EnergyManager.MaximumEnergy)
	    {
		//1. Calculez cat timp va dura pana cand energia va fi completa
		float time_needed = ((float)EnergyManager.TimeToFillFullBar/(float)EnergyManager.MaximumEnergy) * (EnergyManager.MaximumEnergy - CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Energy);
	    
		// Get current local time, add the number of seconds that it would take
		
		DateTime now = DateTime.Now;
		
		
		
		
		
		DateTime future = now.AddSeconds(time_needed);
		
		
		// Reminders due between 00:00 and 09:59 are pushed 9 hours later. For example, 03:30
		// becomes 12:30 and 09:45 becomes 18:45.
		if(future.Hour >= 0 && future.Hour <=9 )
		{
		    future = future.AddHours(9);
		} 
		
		// The delay is measured from now to the shifted time, then cut to whole seconds by the int
		// cast.
		double seconds_delta = future.Subtract(now).TotalSeconds;
		print("DIFERENTA : " + seconds_delta);
		if(Application.platform == RuntimePlatform.Android)
	      {
	
		    AndroidNotificationManager.instance.ScheduleLocalNotification ("Caveman Clash", "Your energy has been fully recharged", (int)seconds_delta);
	      }
		if(Application.platform == RuntimePlatform.IPhonePlayer)
	      {
			 IOSNotificationController.instance.ScheduleNotification((int)seconds_delta,
	   														   "Your energy has been fully recharged",
	    													   true, 0);
	      }
	    }
		
	    
	    /* If the superweapon is still unavaible, set a notification for it */
	    if(CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CanUseSuperweapon == false)
	    {
		//1.  Calculez cat timp va mai dura pana se poate folosi superweapon
		//get the next superweapon use
		double seconds = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.NextSuperweaponUse.Subtract(DateTime.Now).TotalSeconds;
		
		//if we need to wait more than 0 seconds
		if(seconds > 0)
		{
		    if(Application.platform == RuntimePlatform.Android)
		    {
			// using the android notifications schedule a local notif
			AndroidNotificationManager.instance.ScheduleLocalNotification ("Caveman Clash", "Mass destruction time! Alien super-weapon back online", (int)seconds);
		    }
		    
		    if(Application.platform == RuntimePlatform.IPhonePlayer)
		    {
			IOSNotificationController.instance.ScheduleNotification((int)seconds,
	   						"Mass destruction time! Alien super-weapon back online.",
	    						true, 0);
		    }
		    
		}
	    }

	}

 
	
	
}
