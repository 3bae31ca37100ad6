using UnityEngine;
using System.Collections;

/// <summary>
/// Tutorial ship that descends, takes three crit hits and pays a bounty when destroyed.
/// </summary>
public class SpaceshipTutorial : MonoBehaviour
{
	public Animator Ani;
	public SpriteRenderer SpaceShipSprite;
	
	public GameObject[] Explosions;

	private bool _landed;
	private int _lives;

	public static event EventHub.SimpleTransmitter OnLand;
	public static event EventHub.SimpleTransmitter OnHit;
	public static event EventHub.SimpleTransmitter OnDie;
	public static event EventHub.BountyTransmitter GiveBounty;

	/// <summary>
	/// Half a second of immunity after each counted hit.
	/// </summary>
	private float _invincibirityTimer = 0.5f;
	private float _invincibirityTimerCounter;
	private float _speed = 18f;
	private float _deceleration = 6f;

	void OnEnable()
	{
		_invincibirityTimerCounter = 0f;
		_lives = 3;
	}

	void OnDisable()
	{
	}

	// Use this for initialization
	void Start ()
	{
		_landed = false;
		SoundManager.PlaySoundFx("Land");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counter starts at 0 and is decremented first, so the very first crit always counts.
		_invincibirityTimerCounter -= Time.deltaTime;

#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.LeftControl))
			Die();
#endif

		//landing amination
		if(_landed) return;

		// Deceleration itself grows, so speed falls faster over time; landing happens when speed
		// reaches zero.
		_deceleration += Time.deltaTime * 1.5f;
		_speed -= Time.deltaTime * _deceleration;
		gameObject.transform.Translate(0, -Time.deltaTime * _speed, 0);

		if (_speed <= 0f)
		{
			_landed = true;
			Ani.Play("SpaceShipFloat");

			if(OnLand != null)
				OnLand();
		}
	}

	public void ApplyDamage(bool isCrit)
	{
		// Only critical hits hurt the ship.
		if(!isCrit) return;

		if(_invincibirityTimerCounter < 0)
		{
			Ani.Play("SpaceShipHit");
			SoundManager.PlaySoundFx("metalCLang3");

			if(OnHit != null)
				OnHit();

			_invincibirityTimerCounter = _invincibirityTimer;
			_lives--;
			if(_lives <= 0)
				Die();
		}
	}

	public void Die()
	{
        // OnDie fires before the death physics and explosions, at the moment the final hit lands.
        if (OnDie != null)
            OnDie();
        GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().mass = 200f;
		GetComponent<Rigidbody2D>().gravityScale = 3f;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(20000, 100000));
		Ani.Play("SPaceShipDie");

	    // Each explosion is staggered by index/8 seconds; BlowUp is scheduled once, on the last
	    // index.
	    for (int i = 0; i != Explosions.Length; i++)
	    {
	        StartCoroutine(Explode(i));
	        if (i == Explosions.Length - 1)
	        {
	            Invoke("BlowUp", 0.8f);
	        }
	    }

	}

	void BlowUp()
	{
		
		SpaceShipSprite.enabled = false;
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<Collider2D>().enabled = false;

		for(int i = 0; i != Explosions.Length; i++)
		{
			SoundManager.PlaySoundFx("Bomb");
			Explosions[i].SetActive(false);
			Explosions[i].SetActive(true);
		}

		// Bounty is 5000 times Factor, so Factor 2 pays 10000 coins; score only grows when a
		// GiveBounty listener exists.
		CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += 5000 * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor;
		if(GiveBounty != null)
		{
			GiveBounty(transform.position, 5000 * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor);
			CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score += 5000 * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor;
		}
		
		// Records the crit tutorial as done in PlayerPrefs.
		PlayerPrefs.SetInt("crit_tutorial_done", 1);

	}

	IEnumerator Explode(int idx)
	{
		SoundManager.PlaySoundFx("Bomb");
		// Index 0 shows at once, index 4 after 0.5 seconds.
		yield return new WaitForSeconds(idx/8f);
		Explosions[idx].SetActive(true);
	}

}
