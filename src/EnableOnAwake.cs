/*
 * Turns on every GameObject listed in Objects as soon as this component wakes.
 */
using UnityEngine;

public class EnableOnAwake : MonoBehaviour {


    public GameObject[] Objects;

	void Awake () 
	{
	    // Objects must be assigned and free of null entries, or this loop throws.
	    for(int i=0;i<Objects.Length;i++)
	    {
		Objects[i].SetActive(true);
	    }
	}
}
