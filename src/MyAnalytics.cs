/*
 * Static wrappers that send screen and event hits through the GoogleAnalytics client.
 */
using UnityEngine;


public class MyAnalytics : MonoBehaviour 
{
	public static bool initialized = false;

	public static void CustomTrack(params object[] p)
	{
	}
	
	

    public static void GoogleSendView (string currentScreen)
    {
        GoogleAnalytics.Client.SendScreenHit (currentScreen);
    }

    public static void GoogleSendEvent (string category, string action, string label)
    {
        // Passes -1 as the value when the caller gives none.
        GoogleAnalytics.Client.SendEventHit (category, action, label, -1);
    }

    public static void GoogleSendEvent (string category, string action, string label, long value)
    {
        // The long value is cut to int, so values outside the int range wrap.
        GoogleAnalytics.Client.SendEventHit (category, action, label, (int)value);
    }

    public static void GoogleSendTransaction ()
	{

		
	}
}
