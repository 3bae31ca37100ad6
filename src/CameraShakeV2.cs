/*
 * Jitters the local position randomly around its starting point while a shake is active. The shake
 * is driven through a scene-wide singleton whose Shake call sets the amplitude and schedules the
 * stop.
 */
using UnityEngine;

public class CameraShakeV2 : CustomUnitySingleton<CameraShakeV2> 
{
	private Vector3 _initPos;
	private bool _isShaking;
	private float _amplitude = 0.1f;

	void Start () 
	{
		_initPos = transform.localPosition;
	}

	void Update () 
	{
		if(_isShaking)
		{
			transform.localPosition = _initPos + Random.insideUnitSphere * _amplitude;
		}
		else
		{
			transform.localPosition = _initPos;
		}
	}
	private void Control()
	{
		if(Input.GetKeyDown(KeyCode.Q))
		{
			Shake(0.1f, 0.3f);//amplitude and duration
		}
	}
	
	public void Shake(float amplitude, float duration)
	{
		_amplitude = amplitude;
		_isShaking = true;
		// Cancelling pending invokes first lets a new Shake restart the timer instead of being cut
		// short by an earlier call's StopShaking.
		CancelInvoke();
		Invoke("StopShaking", duration);
	}
	
	public void StopShaking()
	{
		_isShaking = false;
	}
}
