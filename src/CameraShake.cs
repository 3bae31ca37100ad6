/*
 * Shakes this transform when either bomb type explodes or when Q is pressed. Magnitude is used
 * both as the offset size and as the remaining time, which drops by one unit per second. Every
 * Frequency seconds the transform steps to and fro on both axes. When time runs out it returns to
 * the position captured in OnEnable.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private bool _isShaking;

	private float _shakeFrequencyTimer = 0.5f;
	private float _shakeFrequency = 0.5f;
	private float _shakeMagnitude;

	private int _xDir = 1;
	private int _yDir = 1;

	public float Magnitude;
	public float Frequency;

	private Vector3 _initialPosition;

	private void OnEnable()
	{
		StickyBomb.OnExplode += ShakeDatCam;
		PowerUpBomb.OnExplode += ShakeDatCam;

		// Captured on enable, so a reset returns to where the object was when this component was
		// last enabled.
		_initialPosition = transform.position;
	}

	private void OnDisable()
	{
		StickyBomb.OnExplode -= ShakeDatCam;
		PowerUpBomb.OnExplode -= ShakeDatCam;
	}

	private void ShakeDatCam()
	{
		_shakeMagnitude = Magnitude;
		_isShaking = true;
	}

	void Start () 
	{
	
	}
	
	void Update () 
	{
		ShakeUpdate();
		
		if(Input.GetKeyDown(KeyCode.Q))
		{
			ShakeDatCam();
		}
	}

	private void ResetCamPosition()
	{
		transform.position = _initialPosition;
	}

	private void ShakeUpdate()
	{
		if(!_isShaking)
		{
			return;
		}
	
		// The same value is the countdown and the step size, so a Magnitude of 0.5 shakes for half
		// a second with shrinking steps.
		_shakeMagnitude -= Time.deltaTime;

		if(_shakeMagnitude <= 0)
		{
			_isShaking = false;
			ResetCamPosition();
			return;
		}

		_shakeFrequencyTimer += Time.deltaTime;
		if(_shakeFrequencyTimer > Frequency)
		{
			_shakeFrequencyTimer = 0;
			// Translate moves from the current spot and the signs flip after each step, so the
			// object swings back and forth; y moves a fifth as far as x.
			transform.Translate(new Vector3(_shakeMagnitude * _xDir, _shakeMagnitude / 5 * _yDir, 0));
			_xDir *= -1;
			_yDir *= -1;
		}
	}
}
