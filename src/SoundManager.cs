/*
 * Singleton wrapper over AudioController that keeps the music and sound on/off state in the saved
 * data object and maps it to category volumes: on is 1 and off is 0.01. The static SOUNDS_ENABLED
 * switch gates every AudioController call, while the properties still store the flag when it is
 * false.
 */
using UnityEngine;

public class SoundManager : CustomUnitySingletonPersistent<SoundManager>
{
	public static bool SOUNDS_ENABLED = true;
	const string startMusicName = "Gameplay_Music.";
	
	const string musicCategoryName = "Music";
	const string soundCategoryName = "Sounds";
	
	public bool musicEnabled
	{
		get
		{
			return CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.MusicStatus;
		}
		set
		{
			CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.MusicStatus = value;
			// Off lowers the Music category to 0.01 instead of 0; the tracks keep playing at that
			// level.
			float volume = value ? 1f : 0.01f;
			if( SOUNDS_ENABLED )			
				AudioController.SetCategoryVolume( musicCategoryName, volume );
	
		}
	}
	
	public bool soundEnabled
	{
		get
		{
			return CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.SoundStatus;
		}
		set
		{
			CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.SoundStatus = value;
			float volume = value ? 1f : 0.01f;
			if( SOUNDS_ENABLED )			
				AudioController.SetCategoryVolume( soundCategoryName, volume );
	
		}
	}
	
	void Awake()
	{
		// Applies the stored statuses as soon as the manager wakes, so the volume matches saved
		// settings even if no control screen sets it.
		if( SOUNDS_ENABLED )
		{
			AudioController.SetCategoryVolume( musicCategoryName, 
											   CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.MusicStatus ? 1f : 0.01f );
			AudioController.SetCategoryVolume( soundCategoryName, 
											   CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.SoundStatus ? 1f : 0.01f );
		}
	}
	
	#region Sound management
	/// <summary>
	/// Static helpers take a name registered with AudioController: PlayMusic goes through its music
	/// call and PlaySoundFx through Play.
	/// </summary>
	public static void PlayMusic( string str )
	{
		if( SOUNDS_ENABLED )
			AudioController.PlayMusic( str );
	}
	
	public static void PlaySoundFx( string str )
	{
		if( SOUNDS_ENABLED )
			AudioController.Play( str );
		
	}
	
	public static void Stop( string str )
	{
		if( SOUNDS_ENABLED )
			AudioController.Stop( str );
		
	}
	#endregion
}
