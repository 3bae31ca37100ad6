/*
 * Sets the main camera's orthographic size and vertical position once at startup, scaling both
 * linearly with how far the screen's aspect ratio falls below 16:9.
 */
using UnityEngine;

public class CameraResizeScript : MonoBehaviour {
	
	public float SizeStep = 0.067f;
	public float PositionStep = 0.038f;
	public float OffsetPosition = 0.005f;
	public float InitialCameraSize = 9f;
	// Use this for initialization
	void Start () 
	{
		
		
		float screenRatio = (float)Screen.width/(float)Screen.height;
		screenRatio*=1000;
		// Truncating to thousandths makes 1920x1080 give 1.777, so ratio is 0 and the size stays
		// at InitialCameraSize.
		int ratioInThousandths = (int)screenRatio;
		
		float screenRatioReduced = (float)ratioInThousandths/(float)1000;
		
		float ratio = 1.777f-screenRatioReduced;
		
		// Dividing by 0.01 counts hundredths: a 4:3 screen (1.333) gives 44.4, so the size becomes
		// 9 + 0.067*44.4 ≈ 11.97. Screens wider than 16:9 give a negative ratio and shrink the
		// view.
		ratio/=0.01f;
		
		
		
		Camera.main.GetComponent<Camera>().orthographicSize = InitialCameraSize + SizeStep*ratio;
		
		Camera.main.GetComponent<Camera>().transform.position = new Vector3(0,OffsetPosition + PositionStep*ratio, -10);
	}
	
}
