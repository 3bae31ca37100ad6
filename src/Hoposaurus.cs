/*
 * Hopping enemy: each call to Hoppadoo advances Hop by one step of a five-state cycle: pause,
 * start clip, rise, fall back to a fixed landing height, end clip. Rising and falling also move it
 * left, while the shadow takes the opposite vertical step and shrinks with hop progress. After
 * each landing it measures its distance to Joe and tells Sensor to stop hopping once inside a
 * range picked at random on enable. Awake records the shadow's base scale and position, and
 * ResetHop restores that position when a pooled instance is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;


public class Hoposaurus : EnemyScript 
{
	public GameObject Shadow;

	private Vector3 _initialShadowPosition;

	public float MinStopHopRange = 10;
	public float MaxStopHopRange = 15;
	private float _hopStopRange;

	public float MinHopHeight = 1;
	public float MaxHopHeight = 2;
	public float MaxHopPause = 0.5f;

	public float ForwardMovementMultiplier = 0.5f;

	public float HopSpeed = 800;
	public float DownWardHopSpeed = 800;


	/// <summary>
	/// Cycle step from 0 to 4: 0 waits MaxHopPause, 1 starts the hop clip, 2 rises, 3 falls, 4 ends
	/// the clip and checks the range.
	/// </summary>
	private int _hopState;
	private float _calcHopHeight;
	/// <summary>
	/// Hop progress rather than real height: it grows by 2 per second through both rise and fall
	/// and is reset to zero on landing.
	/// </summary>
	private float _hopHeight;
	private float _hopPause;
	private Vector3 _initialShadowSize;
	private float _shadowSize;


	/// <summary>
	/// Set only by ResetHop, so every fall snaps back to the Y the enemy had when it was enabled.
	/// </summary>
	private float _landY;

	protected override void Awake()
	{
		base.Awake();
		_initialShadowSize = Shadow.transform.localScale;
		_initialShadowPosition = Shadow.transform.localPosition;
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		Shadow.SetActive(true);
		Brain.IsHoper = true;
		ResetHop();

	}
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	private void ResetHop()
	{
		_hopHeight = 0;
		_hopPause = 0;
		_hopState = 0;
		_shadowSize = 1;
		Shadow.transform.localPosition = _initialShadowPosition;
		_landY = transform.position.y;
		// Picked once per enable, so different instances stop hopping at different distances from
		// Joe.
		_hopStopRange = Random.Range(MinStopHopRange, MaxStopHopRange);
	}


	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		Animations[0] = "GreenWalk";
		Animations[1] = "GreenHit";
		Animations[2] = "GreenAttackLoop";
		Animations[3] = "GreenDead";
		Animations[4] = "GreenIdle";
		Animations[5] = "GreenIdle";
		Animations[6] = "GreenIdle";


	}
	protected override void StartHop()
	{
	}

	protected override void Hoppadoo()
	{
		Hop();
	}

	protected override void HitHop()
	{
		AnimateMonster((int)Monster.NewState.GettingHit);
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}



	protected override void StartAttack()
	{
		base.StartAttack();
		CalculateDamage();
		Joe.SendMessage("ApplyDamage", FinalDamage);
		SoundManager.PlaySoundFx("Slash2");
	}

	protected override void Move()
	{
		base.Move();
	}

	private void Hop()
	{
		// Example with MaxHopHeight 2: progress 0 gives scale 1 and progress 1 gives 0.5, so the
		// shadow shrinks as the body rises.
		_shadowSize = (MaxHopHeight - _hopHeight) / MaxHopHeight;
		Shadow.transform.localScale = _initialShadowSize * _shadowSize;

		//Start jumping of the weird boy monter

		switch (_hopState)
		{
			case 0:
				//Wait before hop 
				_hopPause += Time.deltaTime;
				if (_hopPause >= MaxHopPause)
				{
					_hopPause = 0;
					_hopState = 1;
				}
				break;
			case 1:
				//play hop animation
				_hopState = 2;
				Ani.Play("GreenStartHop");
				break;
			case 2:
				//jump up
				_hopHeight += Time.deltaTime * 2;
				// The horizontal step is always negative, so the enemy moves left. The vertical
				// step scales with ((MaxHopHeight - progress) / 1.2)², so the rise is fastest at
				// take-off and slows to zero at the peak: with MaxHopHeight 2, progress 0 gives
				// about 2.78 and progress 1.4 gives 0.25.
				transform.Translate(-Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 15 * ForwardMovementMultiplier , 
				                     Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 0.2f * 
				                     Mathf.Sign(MaxHopHeight - _hopHeight) * Mathf.Pow((MaxHopHeight - _hopHeight) / 1.2f, 2) * HopSpeed, 0);
				// The shadow gets the same vertical step negated, so it stays low while the body
				// climbs.
				Shadow.transform.Translate(0, 
				                            -Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 0.2f * 
				                            Mathf.Sign(MaxHopHeight - _hopHeight) * Mathf.Pow((MaxHopHeight - _hopHeight) / 1.2f, 2) * HopSpeed, 0);
				// With MaxHopHeight 2, the rise lasts about one second at 2 units of progress per
				// second.
				if (_hopHeight > MaxHopHeight)
				{
					_hopState = 3;
				}
				break;



			case 3:
				//jump down
				_hopHeight += Time.deltaTime * 2;
				// Past the peak, MaxHopHeight - progress is negative, so Sign turns the step
				// downward. The squared term, here without the 1.2 divisor and using
				// DownWardHopSpeed, makes the fall speed up the longer it lasts.
				transform.Translate(-Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation *  Time.deltaTime * 15 * ForwardMovementMultiplier , 
				                     Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 0.2f * 
				                     Mathf.Sign(MaxHopHeight - _hopHeight) * Mathf.Pow((MaxHopHeight - _hopHeight), 2) * DownWardHopSpeed, 0);
				Shadow.transform.Translate(0, 
				                                 -Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 0.2f * 
				                                 Mathf.Sign(MaxHopHeight - _hopHeight) * Mathf.Pow((MaxHopHeight - _hopHeight), 2) * DownWardHopSpeed, 0);
				
				// The last downward step can overshoot below _landY, so the body is snapped back
				// to it and the shadow returned to its start position before state 4.
				if (transform.position.y - _landY <= 0.0001f)
				{
					// end by reseting position first
					_hopState = 4;
					_hopHeight = 0;
					transform.position = new Vector3(transform.position.x, _landY, transform.position.z);
					Shadow.transform.localPosition = _initialShadowPosition;
				}
			break;
			case 4:
				// play animation end
				Ani.Play("GreenEndHop");
				// Distance to Joe is checked only once per landing, never in mid-air.
				ShouldIStopHopping();
				_hopState = 0;
				break;
		}
	}
	private void ShouldIStopHopping()
	{
		// Plain 2D distance that ignores z: dx 12 and dy 5 give 13, so a stop range of 14 ends
		// hopping and a range of 12 does not.
		float distance = Mathf.Sqrt((transform.position.x - Joe.transform.position.x)*(transform.position.x - Joe.transform.position.x) + 
		                     (transform.position.y - Joe.transform.position.y)*(transform.position.y - Joe.transform.position.y));

		if (_hopStopRange > distance)
		{
			Sensor.StopHopping();
		}
	}

	protected override void OnDeath()
	{
		base.OnDeath();
		Shadow.SetActive(false);
		if (MyTools.GetChance(15))
		{
			SoundManager.PlaySoundFx("Enemy_Hit_6");
		}
	}


	override public void Kill()
	{
		base.Kill();
		Shadow.SetActive(false);
		if (MyTools.GetChance(15))
		{
			SoundManager.PlaySoundFx("Enemy_Hit_6");
		}
	}

}
