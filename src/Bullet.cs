/*
 * Base class for pooled projectiles. On enabling, it resets damage and lifetime and picks a rank
 * sprite from the stored weapon level. Each frame it counts down its lifetime and destroys itself
 * when that runs out. Trigger and collision events are routed by the other object's tag: enemy
 * bodies and weak spots get a fresh damage calculation before the virtual hit handlers run, and
 * those handlers apply an optional debuff. Spaceships get the crit flag and an explosion.
 * Subclasses override the handlers, DestroyBullet and CreateSubBullets to change what a hit does.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Fasterflect;

public class Bullet : MonoBehaviour {

    /// <summary>
    /// x is the minimum and y the maximum damage. Power interpolates between them in
    /// CalculateDamage.
    /// </summary>
    public Vector2 BaseDamage  = new Vector2(50f, 80f);

    public float DamageIncreasePerLevel = 0.2f;
    public float CritMultiplier = 1.5f;
    public float CritIncreasePerLevel = 0.2f;

    protected Vector2 _force;
    public List<Sprite> RankSprites;

    public float LifeTime = 2f;
    public bool IsCrit { get; set; }

    public bool CanDebuff;
    [Range(0f, 100f)]
    public int DebuffChance;
    public float DebuffChanceIncreasePerLevel = 0.2f;
    public CustomDataTypes.StatusEffect Debuff;
    
    public int BurnTicks = 3;
    public float BurnDamagePerTick = 0.1f;

    public float Power { get; set; }

    /// <summary>
    /// Compared with the IDs of the stored weapons to find this bullet's level. Subclasses set it
    /// before base.OnEnable.
    /// </summary>
    protected int WeaponIdx;
    protected int _level;

    public Vector2 Force
    {
        get { return _force; }
        set { _force = value; }
    }

    public int Torque { get; set; }

    protected float CurrentLifeTime;
    internal int Level { get { return _level; } }

    public float IntermediateDamage { get; set; }
    /// <summary>
    /// Multiplies the interpolated damage. As an unset auto-property it is 0, which makes
    /// FinalDamage 0.
    /// </summary>
    public float JimsMultiplier { get; set; }
    public int FinalDamage { get; set; }

    public bool HasClusters;
    public Bullet ClusterInstance;

    public GameObject CritEffect;
    protected ObjectPooler ObjPool;
    /// <summary>
    /// Setting the pool also calls CreateSubBullets, so subclasses can register extra pooled
    /// objects once a pool is known.
    /// </summary>
    [HideInInspector]
    public ObjectPooler ObjectPool
    {
        get { return ObjPool; }
        set
        {
            ObjPool = value; 
            CreateSubBullets(ObjPool);
        }
    }

    protected virtual void CreateSubBullets(ObjectPooler objPooler)
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
        // Resets to minimum damage; CalculateDamage replaces it on every enemy contact.
        IntermediateDamage = BaseDamage.x;
        CurrentLifeTime = LifeTime;
        // IsCrit has to be set before the bullet is enabled for the crit effect to match.
        if (CritEffect){
            CritEffect.SetActive(IsCrit);
        }

        InitializeBulletRank();
    }

    void InitializeBulletRank()
    {
        if (RankSprites == null)
        {
            return;
        }

        // Takes the level of the first stored weapon whose ID equals WeaponIdx. With no match,
        // _level keeps its previous value.
        for (int i = 0; i < CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons.Length; i++)
        {
            if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].ID != WeaponIdx)
            {
                continue;
            }

            _level = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].CurrentWeaponlevel;
            break;

        }

        // A level above the number of sprites falls back to the first sprite. Otherwise level n
        // uses sprite n-1.
        if (RankSprites.Count < _level)
        {
            GetComponent<SpriteRenderer>().sprite = RankSprites[0];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = RankSprites[_level - 1];
        }
    }

    protected virtual void OnDisable()
    {
        
    }

    protected virtual void Start ()
    {
        
    }

    protected virtual void Update()
    {
        CurrentLifeTime -= Time.deltaTime;
        if (CurrentLifeTime > 0)
        {
            return;
        }
        
        // Reached on the first frame the remaining time is zero or below.
        DestroyBullet();
    }

    protected virtual void DeactivateBullet()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a pooled SimplePoof at the bullet's position, then deactivates the bullet.
    /// </summary>
    protected virtual void DestroyBullet()
    {
        GameObject poof = ObjPool.GetPooledObject(typeof(SimplePoof));
        poof.transform.position = transform.position;
        poof.SetActive(true);

        gameObject.SetActive(false);
    }

    protected virtual void FixedUpdate()
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == "Enemy")
        {
            // Damage is recomputed on each contact, so changes to Power, IsCrit or level since
            // enabling take effect.
            CalculateDamage();
            CollidedEnemy(c);
            return;
        }

        if (c.gameObject.tag == "EnemyWeakspot")
        {
            CalculateDamage();
            CollidedEnemyHead(c);
            return;
        }
        if (c.gameObject.tag == "EnemySpaceShip")
        {
            // Spaceships receive only the crit flag, not a computed damage value.
            CollidedSpaceShip(c, IsCrit);
            return;
        }
    }

    private void ApplyDebuff(GameObject target)
    {
        // The increase grows with the level. For example, at level 1, 50 + (int)(50*0.2*1) = 60.
        var tempChance = DebuffChance + (int) ((DebuffChance*DebuffChanceIncreasePerLevel*_level));
        if (!MyTools.GetChance(tempChance))
        {
            return;
        }
        // For Burn, the duration, per-tick damage and a freshly computed base damage are sent
        // before the general ApplyDebuff message.
        if (Debuff == CustomDataTypes.StatusEffect.Burn)
        {
            target.SendMessage("ApplyBurnDuration", BurnTicks);
            target.SendMessage("ApplyBurnDamage", BurnDamagePerTick);
            CalculateDamage();
            target.SendMessage("ApplyBurnDamageBase", FinalDamage);
        }
        
        target.SendMessage("ApplyDebuff", Debuff);
    }

    protected virtual void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Enemy")
        {
            CalculateDamage();
            HitEnemy(c);
            return;
        }

        if (c.gameObject.tag == "EnemyWeakspot")
        {
            CalculateDamage();
            HitEnemyHead(c);
            return;
        }

        if (c.gameObject.tag == "EnemySpaceShip")
        {
            HitSpaceShip(c, IsCrit);
            return;
        }

        // Ground contact computes no damage; the base handler does nothing.
        if (c.gameObject.tag == "Ground")
        {

            CollidedGround(c);
            return;
        }
    }

    protected virtual void CalculateDamage()
    {
        // Damage = BaseDamage.x + Power * (y - x), clamped to 0..y, then times JimsMultiplier,
        // then raised by level*DamageIncreasePerLevel. For example, with (50, 80), Power 0.5,
        // multiplier 1 and level 2: 65, then 65 + 65*0.4 = 91.
        IntermediateDamage = Mathf.Clamp(BaseDamage.x + (Power * (BaseDamage.y - BaseDamage.x)), 0, BaseDamage.y);
        IntermediateDamage *= JimsMultiplier;
        IntermediateDamage += IntermediateDamage * _level * DamageIncreasePerLevel;
        if (IsCrit)
        {
            // A crit multiplies by CritMultiplier * (1 + CritIncreasePerLevel * level). For example,
            // at level 2, 1.5 * 1.4 = 2.1, so 91 becomes 191.1.
            IntermediateDamage *= (CritMultiplier + (CritMultiplier * CritIncreasePerLevel * _level));
        }

        // The fractional part is cut off, so 191.1 becomes 191.
        FinalDamage = (int)IntermediateDamage;
    }

    protected virtual void CollidedEnemy(Collider2D c)
    {
        if (CanDebuff)
        {
            ApplyDebuff(c.gameObject);
        }
    }
    
    protected virtual void CollidedEnemyHead(Collider2D c)
    {
        if (CanDebuff)
        {
            ApplyDebuff(c.gameObject);
        }
    }

    protected virtual void OnTriggerStay2D(Collider2D c)
    {
    }

    protected virtual void HitEnemy(Collision2D c)
    {
        if (CanDebuff)
        {
            ApplyDebuff(c.gameObject);
        }
    }

    protected virtual void HitEnemyHead(Collision2D c)
    {
        if (CanDebuff)
        {
            ApplyDebuff(c.gameObject);
        }
    }

    protected virtual void OnCollisionStay2D(Collision2D c)
    {
    }

    protected virtual void CollidedSpaceShip(Collider2D c, bool isCrit)
    {
        // Sends the crit flag as the argument, explodes, then removes the bullet.
        c.gameObject.SendMessage("ApplyDamage", isCrit);
        GameObject explosion = ObjPool.GetPooledObject(typeof(ExplosionScript));
        explosion.transform.position = transform.position;
        explosion.SetActive(true);
        DestroyBullet();
    }

    protected virtual void CollidedGround(Collision2D c)
    {
    }

    protected virtual void HitSpaceShip(Collision2D c, bool isCrit)
    {
        c.gameObject.SendMessage("ApplyDamage", isCrit);
        GameObject explosion = ObjPool.GetPooledObject(typeof(ExplosionScript));
        explosion.transform.position = transform.position;
        explosion.SetActive(true);
        DestroyBullet();
    }

    public virtual void InfuseWithForce(Vector2 force, int torque)
    {

        // Copies the force into a new vector and stores the torque; nothing is applied to a
        // Rigidbody2D here.
        Force = new Vector2(force.x, force.y);
        Torque = torque;
    }
}
