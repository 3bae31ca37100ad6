using UnityEngine;

public class ScreenShotCaptureTOol : MonoBehaviour {

	int count = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// A click writes one fixed file name, which each new click overwrites.
		if (Input.GetMouseButtonDown(0))
		{
			print ("ScreenShot taken!");
			Application.CaptureScreenshot("testScreenShot.png");	
			
		}
		// A numbered screenshot is also written every frame, so files pile up for as long as this
		// component is active.
		count++;
		Application.CaptureScreenshot ("testScreenShot"+count.ToString() +".png");
	}
}
