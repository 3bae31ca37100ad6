using UnityEngine;

public class TransitionSoundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the rock slam effect. It is public so other objects can trigger it.
	/// </summary>
	public void PlayRockSound()
	{
		SoundManager.PlaySoundFx("RockSlam");
	}
}
