/*
 * Scene loader that plays a transition animation with a random hint before switching scenes, and
 * saves progress when the app pauses or quits. The chosen hint index is stored in PlayerPrefs, so
 * the next scene's Start shows the same hint on its own transition object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionManager : MonoBehaviour 
{
	
	const string TIP = "Hint : ";
	
	string[] _tips =
    {
		"Headshots deal more damage.", 
		"Upgrade your weapons\nfor better critical effects.",
		"Aliens don't like Boomberries!",
		"Alien Mug Shots\ncan be viewed in Settings",
		"Puddington once got a C+ in Calculus",
		"A group of twelve or more cows\nis called a flink."		
	};



	public AnimationClip TransitionClip;
	
	string _newLevel;
	float _transitionTime;
	
	GameObject _transition;
	
	void Start () 
	{
		// Start must run before LoadNewLevel, because _transition is looked up here by the name
		// Transition and is used there.
		int tipIndex = PlayerPrefs.GetInt("TransitionTip",0);
		_transitionTime = TransitionClip.length;
		_transition = GameObject.Find("Transition");		
		ChangeTheTipText(TIP + _tips[tipIndex]);
		
	}
	
	void OnApplicationPause( bool paused )
	{
		if (paused) 
		{
			CustomUnitySingletonPersistent<DataStorage>.Instance.saveProgress(true);
		}
	}
	
	
	void OnApplicationQuit()
	{
		CustomUnitySingletonPersistent<DataStorage>.Instance.saveProgress(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Needs an object named _MainManager that carries this component in the current scene.
	/// </summary>
	public static void LoadLevel( string scene )
	{
		GameObject.Find("_MainManager").GetComponent<TransitionManager>().LoadNewLevel(scene);
	}
	
	public void LoadNewLevel( string scene )
	{	
		// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
		// _tips.Length - 1, here 0 to 5.
		int tipIndex = Random.Range(0,_tips.Length);
		PlayerPrefs.SetInt("TransitionTip",tipIndex);
		ChangeTheTipText(TIP +  _tips[tipIndex]);
		
		_newLevel = scene;
		
		MyTools.ChangeState(_transition.GetComponent<Animator>(),"PlayAnim",1);
		// The load waits for the clip length so the animation finishes before
		// Application.LoadLevel runs.
		Invoke("actuallyLoadNewLevel", _transitionTime);		
	}
	
	void actuallyLoadNewLevel()
	{
		Application.LoadLevel(_newLevel);
	}
	
	void ChangeTheTipText( string tipText)
	{
		MyTools.FindChildObject(_transition,"TipText").GetComponent<Text>().text = tipText;
	}
}
