/*
 * Settings-screen toggles for sound effects and music. Start loads both flags from the saved data
 * and pushes them into SoundManager, whose setters store them back and set category volumes. Each
 * click flips one flag, plays a select sound, reports the new state to analytics, applies it
 * through SoundManager and refreshes the button sprites.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundControls : MonoBehaviour {
	
	public GameObject _soundButton;
	public GameObject _musicButton;
	
	
	bool _isSoundPlaying ;
	bool _isMusicPlaying ;
	
	
	// Use this for initialization
	void Start () 
	{
		
		_isSoundPlaying = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.SoundStatus;
		_isMusicPlaying = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.MusicStatus;
		
		// Assigning through SoundManager's properties rather than just reading reapplies the
		// stored volumes whenever this screen starts.
		CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled = _isSoundPlaying;
		CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = _isMusicPlaying;
		
		UpdateButtonsColor();
	}
	
	
	
	
	
	public void SoundClick()
	{
			
			SoundManager.PlaySoundFx("General_Select");
			_isSoundPlaying = !_isSoundPlaying;
			
			MyAnalytics.CustomTrack ("SoundControls", "SoundButtonClicked", _isSoundPlaying);
		
			CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled = _isSoundPlaying;
		
			UpdateButtonsColor();
	}
	
	public void MusicClick()
	{
		SoundManager.PlaySoundFx("General_Select");
		
		_isMusicPlaying = !_isMusicPlaying;
		
		MyAnalytics.CustomTrack ("SoundControls", "MusicButtonClicked", _isMusicPlaying);
	
		CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = _isMusicPlaying;
		
		UpdateButtonsColor();
	}
	
	/// <summary>
	/// Either button reference may be unset, and a null one is skipped. An enabled flag shows the
	/// Button_Base sprite and a disabled one shows Button_Disabled, both loaded from Resources on
	/// every call.
	/// </summary>
	void UpdateButtonsColor()
	{
		
			if( _soundButton )
			{
				if(_isSoundPlaying)
				{
					_soundButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Button_Base");	
				}
				else
				{
					_soundButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Button_Disabled");
				}
			}
			
			if( _musicButton )
			{
				if(_isMusicPlaying)
				{
					_musicButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Button_Base");
				}
				else
				{
					_musicButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Button_Disabled");
				}
			}
				
	}
	
	
}
