/*
 * Plays a staggered series of blasts. OnEnable hides every child in Splosions and starts one
 * coroutine per child. Child i first fires after i × 0.5 seconds, then fires again by switching
 * itself off and on until it has fired NrOfExplosions times. Deactivating this GameObject stops
 * the coroutines, and the next enable restarts every count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChainSplosion : MonoBehaviour 
{
	public List<GameObject> Splosions;
	public int NrOfExplosions = 10;
	
	/// <summary>
	/// Sized 9 at first; OnEnable sizes it to Splosions.
	/// </summary>
	int[] splosionCount = new int[9];

	private void OnEnable()
	{
		splosionCount = new int[Splosions.Count];
		for (int i = 0; i < Splosions.Count; ++i)
		{
			Splosions[i].SetActive(false);
			splosionCount[i] = 0;
			StartCoroutine(Explode(i, i * 0.5f));
		}
	}

	private IEnumerator Explode(int explID, float delay)
	{
		yield return new WaitForSeconds(delay);
		Splosions[explID].SetActive(true);
		splosionCount[explID]++;
		SoundManager.PlaySoundFx("Bomb");
		CustomUnitySingleton<CameraShakeV2>.Instance.Shake(0.2f, 0.1f);

		// These two waits bring child i to 4.5 + 0.2 × i seconds after enable: child 2 first fires
		// at 1.0 s and starts repeating at 4.9 s.
		yield return new WaitForSeconds(4.5f - delay);
		yield return new WaitForSeconds(0.2f * explID);

		while (splosionCount[explID] < NrOfExplosions)
		{
			// Each repeat takes 0.7 s, and switching the child back on runs its enable logic
			// again.
			yield return new WaitForSeconds(.6f);
			Splosions[explID].SetActive(false);
			yield return new WaitForSeconds(.1f);
			Splosions[explID].SetActive(true);
			splosionCount[explID]++;
			SoundManager.PlaySoundFx("Bomb");
			CustomUnitySingleton<CameraShakeV2>.Instance.Shake(0.2f, 0.1f);
		}
	}

	void Start ()  
	{
	}
	

	void Update () 
	{
	}
}
