/*
 * Starts OneSignal push messaging when the component starts, passing a project number on Android
 * but null on iOS. Messages received are only printed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyGameThriveScript : CustomUnitySingletonPersistent<MyGameThriveScript> {

	// Use this for initialization
	void Start () {
		print("Init GameThrive");
	    if(Application.platform == RuntimePlatform.Android)
	    {
		OneSignal.Init( "YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification,true);
	    }
	    if(Application.platform == RuntimePlatform.IPhonePlayer)
	    {
		OneSignal.Init( "YOUR_ONESIGNAL_APP_ID", null, HandleNotification,true);
	    }
	}
	
	 /// <summary>
	 /// Static, so it can be handed to OneSignal.Init without an instance.
	 /// </summary>
	 private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) 
	 {
        print("The message sent is : " + message);
     }
}
