using UnityEngine;

/// <summary>
/// Relay for animation events: the clip calls Fire here and the shot is taken by the linked
/// Mosquitosaurus.
/// </summary>
public class MosquitoSyncScript : MonoBehaviour 
{
	public Mosquitosaurus MosquitosaurusScript;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void Fire()
	{
		MosquitosaurusScript.FireGun();
	}

}
