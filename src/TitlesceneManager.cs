/*
 * Runs the title screen. On start it switches to menu music if that is not already playing. It
 * offers the daily gift when the stored day differs from today's, bobs the monster with its shadow
 * in ping-pong tweens, and logs into game services once per app run. The back button opens a
 * single exit dialog at a time. The other buttons log analytics and load scenes.
 */
#region

using System;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class TitlesceneManager : MonoBehaviour
{
    public GameObject Monster;
    public GameObject Monster_Shadow;
    private bool _settingsShown;
	private DailyReward _daily;
    private int _coinsToGiveDaily = 5000;
	public GameObject LeaderboardButton;
	public GameObject AchievementsButton;

	public static bool HasConnectedToServices = false;
	void Start() {
		if(!AudioController.IsPlaying("Menu_Music"))
		{
			AudioController.StopCategory("Music", .5f);
			Invoke("playCurrentMusic", .5f);
		}

		
		// A missing key reads as 0, and day-of-year values run from 1 to 366, so the first launch
		// always offers the gift.
		if (DateTime.Now.DayOfYear != PlayerPrefs.GetInt("date_day"))
		{
			_daily = gameObject.GetComponent<DailyReward>();
			_daily.ActivateDailyReward(_coinsToGiveDaily);

			SoundManager.PlaySoundFx("Mystery_Box_" + (MyTools.GetChance(50) ? 1 : 2));
		}
			


		//monster animation
		iTween.MoveBy(Monster, iTween.Hash("time", 1f,
										   "y", 35f,
										   "easetype", iTween.EaseType.easeInOutSine,
										    "looptype", iTween.LoopType.pingPong));
		// Same duration and easing as the monster's bob, so the shadow shrinks and grows in step
		// with it.
		iTween.ScaleTo(Monster_Shadow, iTween.Hash("time", 1f,
										   "x", 0.8f,
										   "y", 0.95f,
										   "easetype", iTween.EaseType.easeInOutSine,
										   "looptype", iTween.LoopType.pingPong));
		Invoke("ConnectToServices", .5f);
	}

	void ConnectToServices ()
	{
				

		// The flag is static, so it outlives scene loads and a return to the title does not log in
		// again.
		if(!HasConnectedToServices)
		{
			CustomUnitySingletonPersistent<MyGameCenter>.Instance.Login ();
		}
		HasConnectedToServices = true;

	}
	void playCurrentMusic()
	{
		SoundManager.PlayMusic("Menu_Music");
	}


    void FixedUpdate()
    {
    }

    /// <summary>
    /// The second check passes only if Login has completed by the time it returns; otherwise the
    /// leaderboard opens on a later press.
    /// </summary>
    public void LeaderboardBtn()
    {
        if (!CustomUnitySingletonPersistent<MyGameCenter>.Instance.IsPlayerLoggedIn())
        {
            CustomUnitySingletonPersistent<MyGameCenter>.Instance.Login();
        }
        if (CustomUnitySingletonPersistent<MyGameCenter>.Instance.IsPlayerLoggedIn())
        {
            CustomUnitySingletonPersistent<MyGameCenter>.Instance.ShowLeaderBoard();
        }
    }
    public void AchievementsBtn()
    {
        if (!CustomUnitySingletonPersistent<MyGameCenter>.Instance.IsPlayerLoggedIn())
        {
            CustomUnitySingletonPersistent<MyGameCenter>.Instance.Login();
        }
        if (CustomUnitySingletonPersistent<MyGameCenter>.Instance.IsPlayerLoggedIn())
        {
            CustomUnitySingletonPersistent<MyGameCenter>.Instance.ShowAchievements();
        }
    }

	private AndroidDialog dialog;
	private bool _messageIsShowing;
    void Update()
	{

        if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Blocks a second dialog until ReactivateNativeMessage clears the flag 1 s after
				// the first one closes.
				if (!_messageIsShowing)
				{

					dialog = AndroidDialog.Create("Caveman Clash", "Do you really want to exit the game ?");
					dialog.addEventListener("complete", onDialogClose);
					_messageIsShowing = true;
					MyAnalytics.CustomTrack("ExitApp","BackButtonAndroid", 1);
				}
			}
		

	}

	/// <summary>
	/// Removes its own listener. A YES answer schedules notifications through the GameManager on
	/// _IntegrationManager before the app quits.
	/// </summary>
	private void onDialogClose(UnionAssets.FLE.CEvent result)
	{
		(result.dispatcher as AndroidDialog).removeEventListener("complete", onDialogClose);
		Invoke("ReactivateNativeMessage",1.0f);

		switch ((AndroidDialogResult)(int)result.data)
		{
			case AndroidDialogResult.YES:
				GameObject.Find("_IntegrationManager").GetComponent<GameManager>().CreateNotifications();
				MyAnalytics.CustomTrack("ExitApp","YesClicked", 1);
                Application.Quit();
				break;

			case AndroidDialogResult.NO:
				MyAnalytics.CustomTrack("ExitApp","NoClicked", 1);
				break;
		}
	}
	private void ReactivateNativeMessage()
	{
		_messageIsShowing = false;
	}

    public void GoToStoryboard()
    {
		MyAnalytics.CustomTrack("TitlesceenButtons", "StoryboardButton", 1);
        SoundManager.PlaySoundFx("General_Select");
        TransitionManager.LoadLevel("StoryBoardScene");
        StoryBoardScript.FromTitlescene = true;
    }

    public void GoToFacebook()
    {
		MyAnalytics.CustomTrack("TitlesceenButtons", "FacebookButton", 1);
        SoundManager.PlaySoundFx("General_Select");
        CheckGoogleAnalytics();

        MyTools.OpenURL("http://m.facebook.com/examplegamestudio");
    }

    void CheckGoogleAnalytics() {
    }

    public void GoToLevelscene()
    {
        SoundManager.PlaySoundFx("General_Select");
        TransitionManager.LoadLevel("LevelsScene_v2");
    }

    /// <summary>
    /// Each call toggles the panel, and the restore button is enabled only while the panel is
    /// shown.
    /// </summary>
    public void Settings(Animator anim)
    {
		MyAnalytics.CustomTrack("TitlesceenButtons", "SettingsButton", 1);
        SoundManager.PlaySoundFx("General_Select");
        _settingsShown = !_settingsShown;
        anim.SetBool("SettingsShown", _settingsShown);
        GameObject.Find("RestorePurchases").GetComponent<Button>().interactable = _settingsShown;
    }

    public void CreditsButton()
    {
		MyAnalytics.CustomTrack("TitlesceenButtons", "CreditsButton", 1);
        SoundManager.PlaySoundFx("General_Select");
        TransitionManager.LoadLevel("CreditsScene");
    }

    public void GoToMonsterInfo()
    {
		MyAnalytics.CustomTrack("TitlesceenButtons", "AliensButton", 1);
        TransitionManager.LoadLevel("MonsterInfoScene");
    }

    public void RestorePurchases()
    {
        Unibiller.restoreTransactions();
    }
}
