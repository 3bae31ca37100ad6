/*
 * A pooled kamikaze enemy. When its attack starts, it launches itself at Joe as a physics impulse
 * and explodes with damage if it touches the Player-tagged collider. On death it either drops
 * under heavy gravity or explodes harmlessly. Every route ends in Deactivate, which raises
 * OnKilled before handing the object back to the base class. OnEnable undoes the physics changes
 * and timers left from the previous use.
 */
using UnityEngine;

public class AkhbarEnemy : EnemyScript
{
    private float _initalMass;
    private float _initialGravityScale;
    public float ImprecisionRange = 1f;

    protected override void OnEnable()
    {
        base.OnEnable();
        // A reused object may still carry timers from its last life, and cancelling them keeps an
        // old explosion or deactivation from hitting the fresh spawn.
        CancelInvoke("ExplodeNonLethal");
        CancelInvoke("Deactivate");
        transform.rotation = Quaternion.identity;
        // Restores the mass and zero gravity that the lucky death path raises to 5000 and 5.
        GetComponent<Rigidbody2D>().mass = 300f;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
    }

	// Use this for initialization
	protected override void Start () {
        // These match the values OnEnable restores on every spawn.
        _initalMass = 300f;
        _initialGravityScale = 0f;
        base.Start();
        // Slots 0 to 6 are overwritten with the kamikaze clips, and the fly and hit clips each
        // fill two slots.
        Animations[0] = "KamikazeFly";
	    Animations[1] = "KamikazeHit";
	    Animations[2] = "KamikazeChargeAttack";
	    Animations[3] = "KamikazeDie";
	    Animations[4] = "KamikazeHit";
	    Animations[5] = "KamikazeChargeUp";
	    Animations[6] = "KamikazeFly";


	}
	
	// Update is called once per frame
	protected override void Update ()
	{
	    base.Update();
	}
    protected override void SortMansters()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, HeightOffset + 6f);
    }
    protected override void StartAttack()
    {
        base.StartAttack();
        Kamikaze();
    }
    private void Kamikaze()
    {
        SoundManager.PlaySoundFx("missleLaunch");
        // This is scheduled before the launch, so the enemy is removed after 2 seconds even if it
        // never touches the player.
        Invoke("Deactivate", 2f);
        GetComponent<Rigidbody2D>().isKinematic = false;
        // This vector points from Joe to the enemy, and the negative factor below flips it so the
        // push heads toward Joe.
        Vector3 direction = new Vector3(transform.position.x - Joe.transform.position.x, transform.position.y - Joe.transform.position.y, transform.position.z - Joe.transform.position.z);
        direction.Normalize();
        // The offsets only add to x and y, so after negation they lean the shot toward negative x
        // and y. For example, direction (0.6, 0.8) with offsets 0.5 and 0.2 gives (1.1, 1.0),
        // which becomes (-13200, -12000).
        Vector2 force = new Vector2(direction.x + (Random.Range(0f, ImprecisionRange)), direction.y + Random.Range(0f, ImprecisionRange));
        force *= -12000f;
        // direction was normalized, so c is 1 unless the enemy sits exactly on Joe.
        float c = direction.magnitude;
        // Only the vertical gap feeds the tilt angle, and the horizontal distance is ignored.
        float cateto = Mathf.Abs(transform.position.y - Joe.transform.position.y);
        // When the height difference is below 1, calc goes above 1 (infinity at 0); it is clamped
        // to 1 so Acos gives 0 instead of NaN.
        float calc = c / cateto;
        // For example, a vertical gap of 2 gives calc 0.5 and Acos 60 degrees, and subtracting 40
        // leaves a 20 degree tilt. Any gap of 1 or less ends at -40.
        float angle= Mathf.Acos(Mathf.Clamp01(calc));
        angle *= Mathf.Rad2Deg;
        angle -= 40;
        GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
        // Rotate adds to the current rotation, which OnEnable resets to identity on each spawn.
        gameObject.transform.Rotate(0, 0, angle);
    }


    protected override void Move()
    {
        base.Move();
    }
    protected override void OnDeath()
    {
        AnimateMonster((int)Monster.NewState.Dying);
        // GetChance(15) chooses between a falling death and a short-delay explosion.
        var isLucky = MyTools.GetChance(15);

        if (isLucky)
        {
            // The body turns dynamic with large mass and gravity so the wreck drops, and it is
            // removed 2 seconds later.
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<Rigidbody2D>().mass = 5000f;
            GetComponent<Rigidbody2D>().gravityScale = 5f;
            Invoke("Deactivate", 2f);
            return;
        }
        // The explosion follows 0.1 seconds after the dying animation is started.
        Invoke("ExplodeNonLethal", .1f);
    }

    /// <summary>
    /// Spawns a pooled explosion at the enemy's position, optionally damages Joe by FinalDamage,
    /// then deactivates the enemy. ExplodeNonLethal does the same without the damage step.
    /// </summary>
    private void Explode(bool damages = false)
    {
        var akhbar = ObjPool.GetPooledObject(typeof(AkhbarExplosion));
        SoundManager.PlaySoundFx("Bomb");
        akhbar.transform.position = transform.position;
        akhbar.SetActive(true);
        if(damages)
        {
            // CalculateDamage fills FinalDamage, which is then sent to Joe's ApplyDamage handler.
            CalculateDamage();
            Joe.SendMessage("ApplyDamage",FinalDamage);
        }
        Deactivate();
    }
    
    private void ExplodeNonLethal()
    { 
        var akhbar = ObjPool.GetPooledObject(typeof(AkhbarExplosion));
        SoundManager.PlaySoundFx("Bomb");
        akhbar.transform.position = transform.position;
        akhbar.SetActive(true);
        Deactivate();
    }


    void OnCollision2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            Explode(true);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Touching the Player-tagged collider is the kamikaze hit, so the enemy explodes and deals
        // damage.
        if (c.gameObject.tag == "Player")
        {
            Explode(true);
        }
    }

    public override void Deactivate()
    {
        // Clears any pending timed Deactivate, so the timer cannot run this method a second time.
        CancelInvoke("Deactivate");
        // Listeners learn of the removal before base.Deactivate runs.
        if (OnKilled != null)
        {
            OnKilled(this);
        }
        base.Deactivate();
    }
}
