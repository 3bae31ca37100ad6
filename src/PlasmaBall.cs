/*
 * A plasma projectile that is removed on almost any contact. On enabling, it takes weapon index 6
 * and applies a rank material chosen by the stored level. Collisions with enemy bodies or weak
 * spots compute damage, apply the base debuff, send damage, show a PlasmaHit effect and destroy
 * the ball. Triggers and other collisions just destroy it. DestroyBullet shows a SpikyPoof only
 * while the ball is active.
 */
using UnityEngine;
using System.Collections.Generic;
using Fasterflect;

public class PlasmaBall : Bullet {

    public List<Material> RankMaterials;
    public GameObject Ball;

	// Use this for initialization
	protected override void Start () {
        base.Start();
	}

    protected override void OnEnable()
    {
        WeaponIdx = 6;
        base.OnEnable();
        // Unlike the sprite choice in the base class, there is no fallback here: level n uses
        // material n-1.
        Ball.GetComponent<Renderer>().material = RankMaterials[_level - 1];
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    // Update is called once per frame
    protected override void Update ()
    {
        base.Update();
	}

    /// <summary>
    /// Trigger contacts never deal damage; they only remove the ball.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D c)
    {
        DestroyBullet();
    }


    /// <summary>
    /// A collision that lasts past its first frame also removes the ball.
    /// </summary>
    protected override void OnCollisionStay2D(Collision2D c)
    {
        DestroyBullet();
    }
    protected override void OnCollisionEnter2D(Collision2D c)
    {

    
        if (c.gameObject.tag == "Enemy")
        {
            CalculateDamage();
            HitEnemy(c);
            DestroyBullet();
            return;
        }

        if (c.gameObject.tag == "EnemyWeakspot")
        {
            CalculateDamage();
            HitEnemyHead(c);
            DestroyBullet();
            return;
        }

        if (c.gameObject.tag == "EnemySpaceShip")
        {
            HitSpaceShip(c, IsCrit);
            DestroyBullet();
            return;
        }




        if (c.gameObject.tag == "Ground")
        {
            DestroyBullet();
            return;
        }

        // Collisions with an untagged or unlisted object also destroy the ball.
        DestroyBullet();

    }

    protected override void HitEnemyHead(Collision2D c)
    {
        base.HitEnemyHead(c);
        c.gameObject.SendMessage("ApplyDamageToHead", FinalDamage);

        GameObject hit = ObjPool.GetPooledObject(typeof(PlasmaHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
        // HitEnemy and HitEnemyHead already call DestroyBullet, and OnCollisionEnter2D calls it
        // again after they return, when the ball is already off.
        DestroyBullet();
    }

    /// <summary>
    /// Left empty: the trigger override above never calls these handlers.
    /// </summary>
    protected override void CollidedEnemyHead(Collider2D c)
    {
        
    }

    protected override void CollidedEnemy(Collider2D c)
    {
        
    }

    protected override void HitEnemy(Collision2D c)
    {
        // The base call applies the debuff before the damage message is sent.
        base.HitEnemy(c);
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);

        GameObject hit = ObjPool.GetPooledObject(typeof(PlasmaHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
        DestroyBullet();

    }

    /// <summary>
    /// This replaces the base effect with a SpikyPoof, once: a ball already off shows none.
    /// </summary>
    protected override void DestroyBullet()
    {
        if (!gameObject.activeSelf) return;
        GameObject poof = ObjPool.GetPooledObject(typeof(SpikyPoof));
        poof.transform.position = transform.position;
        poof.SetActive(true);
        gameObject.SetActive(false);
    }
}
