/*
 * A piercing rail gun bullet with weapon index 5. For each enemy body or weak spot, whether
 * touched by trigger or collision, it sends FinalDamage, shows a pooled RailgunHit effect and then
 * runs the base debuff handling. None of these handlers remove the bullet, so it keeps flying
 * until its lifetime ends.
 */
using UnityEngine;

public class RailGunBullet : Bullet {

    [Range(0f, 100f)]
    public int PierceChance;

	// Use this for initialization
	void Start () {
	    base.Start();
	}

    protected override void OnEnable()
    {
        // Set before base.OnEnable so the rank lookup uses this weapon's stored level.
        WeaponIdx = 5;
        base.OnEnable();
    }

    void Update () {
        base.Update();
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
       
    }

    protected override void CollidedEnemy(Collider2D c)
    {
        // Damage and effect come before the base call, so the enemy takes the hit before any
        // debuff is applied.
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);
        GameObject hit = ObjPool.GetPooledObject(typeof(RailgunHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
        base.CollidedEnemy(c);
    }

    protected override void HitEnemy(Collision2D c)
    {
        
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);
        GameObject hit = ObjPool.GetPooledObject(typeof(RailgunHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);

        base.HitEnemy(c);
    }

    protected override void HitEnemyHead( Collision2D c)
    {
        c.gameObject.SendMessage("ApplyDamageToHead", FinalDamage);
        GameObject hit = ObjPool.GetPooledObject(typeof(RailgunHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
        base.HitEnemyHead(c);
    }

    protected override void CollidedEnemyHead(Collider2D c)
    {
        c.gameObject.SendMessage("ApplyDamageToHead", FinalDamage);
        GameObject hit = ObjPool.GetPooledObject(typeof(RailgunHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
        base.CollidedEnemyHead(c);
    }

    /// <summary>
    /// When the PierceChance roll succeeds the bullet survives; otherwise it is destroyed.
    /// </summary>
    void Pierce()
    {
        if (MyTools.GetChance(PierceChance))
        {
            return;
        }
        DestroyBullet();
    }
}
