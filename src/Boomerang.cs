/*
 * A thrown weapon that slows, turns and flies back, dealing its damage through a child
 * GhostCollider. From the launch force it keeps the unit direction opposite to the throw and the
 * throw's magnitude. Each frame it pushes along that reversed direction. When the horizontal
 * velocity first turns negative, it marks itself as returning and clears the ghost collider's
 * immunity list, so enemies hit on the way out can be hit again on the way back.
 */
using UnityEngine;

public class Boomerang : Bullet {

    private Vector2 _speedChange;
    private float _launchMagnitude;
    private bool _isReturning;
    private bool _firstTimeEnable;

    [Range(0, 1)]
    public float DiminishingFactor;

    [Range(0, 1)]
    public float MinDamagePercentage;

    protected override void Awake()
    {
        WeaponIdx = 1;
        base.Awake();
    }

    protected override void OnEnable()
    {
        // The first OnEnable only sets the flag and returns. Base setup, damage and the ghost
        // collider values are applied from the second enabling on.
        if (!_firstTimeEnable)
        {
            _firstTimeEnable = true;
            return;
        }

        base.OnEnable();
        _speedChange = Force;
        _launchMagnitude =  Force.magnitude;
        _speedChange.Normalize();
        _speedChange = new Vector2(_speedChange.x * -1f, _speedChange.y * -1f);


        // Damage is computed once, at enabling, and handed to the child collider, which applies it
        // on contact.
        CalculateDamage();
        GetComponentInChildren<GhostCollider>().Damage = FinalDamage;
        GetComponentInChildren<GhostCollider>().DiminishingFactor = DiminishingFactor;
        GetComponentInChildren<GhostCollider>().MinDamagePercentage = MinDamagePercentage;

        _isReturning = false; 
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    protected override void Start ()
    {
        base.Start();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        // Pull opposite the throw, scaled by deltaTime*52 times (speed/1000 +
        // launchMagnitude*deltaTime*52/50). For example, with launch magnitude 500, deltaTime 0.02
        // and speed 10: 1.04 * (0.01 + 10.4) ≈ 10.8 units of force this frame.
        GetComponent<Rigidbody2D>().AddForce(_speedChange * Time.deltaTime * 52f * ((GetComponent<Rigidbody2D>().velocity.magnitude / 1000f + (_launchMagnitude * Time.deltaTime * 52f / 50f))));
        
        if (_isReturning)
        {
            return;
        }

        // The return is detected only by x velocity going below zero, so this works only for
        // throws with positive x.
        if (GetComponent<Rigidbody2D>().velocity.x >= 0f)
        {
            return;
        }

        _isReturning = true;
        GetComponentInChildren<GhostCollider>().SendMessage("FlushImmunityList");
    }

    protected override void DestroyBullet()
    {

        // Clearing on destroy means a reused boomerang starts with no immune enemies.
        GetComponentInChildren<GhostCollider>().SendMessage("FlushImmunityList");

        base.DestroyBullet();
    }
    

    /// <summary>
    /// Recomputes the reversed direction here as well as in OnEnable, so Update has a direction as
    /// soon as the force is given.
    /// </summary>
    public override void InfuseWithForce(Vector2 force, int torque)
    {

        Force = new Vector2(force.x, force.y);
        Torque = torque;
        _speedChange = Force;
        _launchMagnitude = Force.magnitude;
        _speedChange.Normalize();
        _speedChange = new Vector2(_speedChange.x * -1f, _speedChange.y * -1f);
    }
}
