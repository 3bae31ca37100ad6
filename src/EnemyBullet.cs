/*
 * Enemy projectile that damages the first object tagged Player it touches, through a trigger or a
 * collision, by sending that object an ApplyDamage message with FinalDamage. After a hit it turns
 * its rigidbody kinematic and ignores later contacts. Once LifeTime runs out it is deactivated
 * rather than destroyed, and OnEnable resets the timer, the hit flag and the physics, so the same
 * object can be fired again.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    protected Vector2 _force;

    public Vector2 Force
    {
        get { return _force; }
        set { _force = value; }
    }

    public int Torque { get; set; }

    public float FinalDamage;

    public float Modifier = 1f;
    public bool IsCrit { get; set; }
    public float CritMultiplier = 1.5f;
    public float Power { get; set; }

    public float LifeTime = 2f;
    protected float CurrentLifeTime;

    /// <summary>
    /// Both hit paths share this flag, so a trigger and a collision in one flight cannot both deal
    /// damage.
    /// </summary>
    private bool _hasHitJoe;

    protected virtual void OnEnable()
    {
        // Undoes the kinematic switch made by an earlier hit, so a re-enabled bullet moves under
        // physics again.
        GetComponent<Rigidbody2D>().isKinematic = false;
        CurrentLifeTime = LifeTime;
        _hasHitJoe = false;
    }

    protected virtual void Start()
    {
        
    }

    protected virtual void Update()
    {
        CurrentLifeTime -= Time.deltaTime;

        if(CurrentLifeTime > 0)
        {
            return;
        }

        // Deactivation keeps the object alive, and OnEnable resets it when it is enabled again.
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        gameObject.SetActive(false);
    }

    protected virtual void OnTriggerEnter2D(Collider2D c)
    {
        if(_hasHitJoe)
        {
            return;
        }

        if(c.gameObject.tag == "Player")
        {
            TriggeredJoe(c);
            // Making the body kinematic stops physics from moving it after the hit.
            GetComponent<Rigidbody2D>().isKinematic = true;
            _hasHitJoe = true;
        }
    }

    protected virtual void TriggeredJoe(Collider2D c)
    {
        // SendMessage by default requires a receiver, so Unity logs an error if the Player object
        // has no ApplyDamage method.
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);
    }

    protected virtual void OnCollisionEnter2D(Collision2D c)
    {
        if (_hasHitJoe)
        {
            return;
        }

                if(c.gameObject.tag == "Player")
        {
            HitJoe(c);
            GetComponent<Rigidbody2D>().isKinematic = true;
            _hasHitJoe = true;
        }
    }

    protected virtual void HitJoe(Collision2D c)
    {
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);
    }
}
