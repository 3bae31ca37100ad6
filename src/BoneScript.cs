/*
 * A piercing bullet that damages each enemy at most once per flight. OnEnable sets the weapon
 * index and resets a per-flight list of enemies already struck. Each hit handler checks and fills
 * that list, sends the damage message and shows a pooled BoneHit effect. The bullet is not removed
 * on a hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoneScript : Bullet {

    private int _hitAmount = 3;
    private int _hitCounter;
    /// <summary>
    /// Enemies already damaged during the current activation; recreated in OnEnable and emptied in
    /// OnDisable.
    /// </summary>
    private List<EnemyScript> _enemies; 

	// Use this for initialization
	protected override void Start () {
        base.Start();
	}

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void OnEnable()
    {
        // Set before base.OnEnable, because InitializeBulletRank reads it to find this weapon's
        // stored level.
        WeaponIdx = 2;
        _hitCounter = 0;
        base.OnEnable();
        _enemies = new List<EnemyScript>();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        _enemies.Clear();
    }

    protected override void HitEnemy(Collision2D c)
    {

        // A body hit on an enemy already in the list does nothing, so a bone passing through one
        // enemy damages it once.
        if (_enemies.Contains(c.gameObject.GetComponent<EnemyScript>()))
        {
            return;
        }

        _enemies.Add(c.gameObject.GetComponent<EnemyScript>());
        base.HitEnemy(c);
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);

        GameObject hit = ObjPool.GetPooledObject(typeof(BoneHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
    }
    

    protected override void HitEnemyHead(Collision2D c)
    {
        // The head lookup searches parents, so a weak spot resolves to the same EnemyScript as its
        // body, and a body hit and a head hit on one enemy count once together.
        if (_enemies.Contains(c.gameObject.GetComponentInParent<EnemyScript>()))
        {
            return;
        }

        _enemies.Add(c.gameObject.GetComponentInParent<EnemyScript>());
        base.HitEnemyHead(c);
        c.gameObject.SendMessage("ApplyDamageToHead", FinalDamage);

        GameObject hit = ObjPool.GetPooledObject(typeof(BoneHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
    }

    /// <summary>
    /// The trigger path for weak spots does not check or fill the list, so each trigger contact
    /// with a weak spot deals damage again.
    /// </summary>
    protected override void CollidedEnemyHead(Collider2D c)
    {
        base.CollidedEnemyHead(c);
        c.gameObject.SendMessage("ApplyDamageToHead", FinalDamage);

        GameObject hit = ObjPool.GetPooledObject(typeof(BoneHit));
        hit.transform.position = transform.position;
        hit.SetActive(true);
    }
}
