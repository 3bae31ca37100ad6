/*
 * Starts an analytics session, loads saved progress, asks for notification permission on iPhone
 * and loads TitleScene after 4 s, the moment the 1 s logo fade begins.
 */
using UnityEngine;


public class PreloaderManager : MonoBehaviour
{

    public GameObject LogoImage;

    void Awake()
    {
            GoogleAnalytics.Client.StartSession();
        
        MyAnalytics.initialized = true;

        Load();
        iTween.FadeTo(LogoImage, iTween.Hash("time", 1f, "alpha", 0f, "delay", 4f));
        
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSNotificationController.Instance.RequestNotificationPermissions();
        }
        print(MyAdMobManager.Instance.name);
        Invoke("GoToTitlescreen", 4f);
    }

    void Load()
    {
        DataStorage.Instance.loadProgress();
    }

    void GoToTitlescreen()
    {
        TransitionManager.LoadLevel("TitleScene");
    }
}
