/*
 * Wraps Google Play Games on Android and Game Center on iOS behind one API for login, leaderboards
 * and achievements. Login subscribes to each platform's auth result and starts the connection, and
 * a successful Android connection loads the leaderboards. Other calls check IsPlayerLoggedIn
 * first, so they do nothing when Enabled is false, on other platforms, or before login.
 * SubmitScore adds to a total kept in DataStorage and reports that running total, using callbacks
 * that unsubscribe themselves after one result.
 */
using UnityEngine;

public class MyGameCenter : CustomUnitySingletonPersistent<MyGameCenter> {
	
	public bool Enabled = true;
	public string AndroidLeadboardID = string.Empty;	
	public string IOSLeaderboardID = string.Empty;	
	
	
	public void  Login ()
	{
		  
	   
	   if(Enabled)
	   {   
		print("[MyGameCenter] Trying to Log In ");
		if(Application.platform == RuntimePlatform.Android)
		{
	
		    // subscribe for connection result event, once however often Login is called
		    GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		    GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		    print("[MyGameCenter] Current State : " + GooglePlayConnection.state.ToString());
		    GooglePlayConnection.instance.connect();
		}
	   
	    if(Application.platform == RuntimePlatform.IPhonePlayer)
	    {
			// The same remove-then-add pattern keeps a single iOS auth handler.
			GameCenterManager.OnAuthFinished -= OnAuthFinished;
			GameCenterManager.OnAuthFinished += OnAuthFinished;
		    GameCenterManager.init(); 
	    }
	  
	   }
	}
	
	
	//++ GOOGLE ++ 
	private void ActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
		if (result.IsSuccess) {
			Debug.Log ("[Android] Connected to Game Center!");
			LoadLeaderboard();
			
		} else {
			Debug.Log ("Connection failed with code: " + result.code.ToString());
		}
	}
	//++++
	
	
	//+++++ IOS ++
	private void OnAuthFinished(ISN_Result res)
	{
	    
		if(res.IsSucceeded)
		{
			
		    Debug.Log("[IOS] Game Center SUCCESS : ID: " + GameCenterManager.Player.Id + " Alias: " + GameCenterManager.Player.Alias);
		} 
		else 
		{
				Debug.Log("[IOS] Game Center Login failed");
		}
	}
	//+++++
	
	
	public void LoadLeaderboard()
	{
	 	GooglePlayManager.instance.LoadLeaderBoards();
	}
	public bool IsPlayerLoggedIn()
	{
	    // Stays false when disabled or on any platform other than Android and iOS.
	    bool status = false;
	    if(Enabled)
	    {
		if(Application.platform == RuntimePlatform.Android)
		{
		    status = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		}
	    
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			status = GameCenterManager.IsPlayerAuthenticated;
		}
	    }
	    
	    return status;
	}
	
	public void ShowLeaderBoard()
	{
	    if(IsPlayerLoggedIn())
	    {
		if(Application.platform == RuntimePlatform.Android)
		{
		 
		    GooglePlayManager.instance.ShowLeaderBoardById(AndroidLeadboardID);
		}
	      if(Application.platform == RuntimePlatform.IPhonePlayer)
		    {
				GameCenterManager.ShowLeaderboard(IOSLeaderboardID);
		    }  
	    }   
		
	}
	
	public void SubmitScore(int score)
	{
		// The score is added to the saved total even when nobody is logged in, so points earned
		// offline count toward later submissions.
		CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score += score;
		
		if(IsPlayerLoggedIn())
		{
			
			if(Application.platform == RuntimePlatform.Android)
			{
				// Each submission adds a handler that removes itself after its first result.
				GooglePlayManager.ActionScoreSubmited += OnScoreSubmitedGoogle;
				// Submits the running total, not the amount just passed in. For example, a total
				// of 1200 plus 300 submits 1500.
				GooglePlayManager.instance.SubmitScoreById(AndroidLeadboardID, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score);
			}
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				GameCenterManager.OnScoreSubmitted += OnScoreSubmitedIOS;
				GameCenterManager.ReportScore((long)CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score, IOSLeaderboardID);
			}
			
	    }
		
	}
	public void ShowAchievements()
	{
	    // Unlike the other calls, this one does not check login first.
	    if(Application.platform == RuntimePlatform.Android)
	    {
			GooglePlayManager.instance.ShowAchievementsUI();
	    }
	    
	    if(Application.platform == RuntimePlatform.IPhonePlayer)
	    {
			GameCenterManager.ShowAchievements();
	    }
		
	}
	
	public void UnlockAchievement(string achievementID)
	{
	    if(IsPlayerLoggedIn())
	    {
		
		  if(Application.platform == RuntimePlatform.Android)
		  {
				GooglePlayManager.instance.UnlockAchievement(achievementID);
		  }
		
		  if(Application.platform == RuntimePlatform.IPhonePlayer)
		  {
			// iOS takes progress as a percentage, so 100 marks the achievement complete.
			GameCenterManager.SubmitAchievement(100f, achievementID, true);
		  }
	    }
		
	}
	
	
	public void UnlockAchievementsIncremental(string achievementID, float increment)
	{
	   
	    if(IsPlayerLoggedIn())
	    {
	     if(Application.platform == RuntimePlatform.Android)
	    {
		
			// Android takes whole steps, so the float is cut, for example 2.7 becomes 2.
			GooglePlayManager.instance.IncrementAchievementById(achievementID, (int)increment);
	   
	    }
	    if(Application.platform == RuntimePlatform.IPhonePlayer)
	    {
		  // iOS gets the current percentage plus the increment, for example 40 + 15 gives 55.
		  GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(achievementID) + increment,achievementID);

	    }
	    }
		
	}
	
	//+++++++++++++++++++++++ CALLBACKURI +++++++++++++++++
	void OnScoreSubmitedGoogle(GP_GamesResult result) 
	{
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmitedGoogle;
		
		string leaderboardId = result.leaderboardId;
		string message = result.message;
		
		Debug.Log ("Score Submit Result for leaderboard " + leaderboardId + " :" + message);
	}
	
	
	void OnScoreSubmitedIOS(ISN_Result result) 
	{
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmitedIOS;
		if(result.IsSucceeded)
		{
			Debug.Log("Score Submited");
		}
		else 
		{
			Debug.Log("Score Submit Failed");
		}
	}
	
	
	
	
}
