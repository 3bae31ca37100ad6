/*
 * Bomb is a Bullet that, on hitting an enemy's body or weak spot, runs the base hit handling and
 * then sets off a pooled Painsplosion at its own position before removing itself.
 */
using UnityEngine;

public class Bomb : Bullet {

    // Use this for initialization
    protected override void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
    }

    protected override void HitEnemy(Collision2D c)
    {
        base.HitEnemy(c);
        Explode();
    }

    protected override void HitEnemyHead(Collision2D c)
    {
        base.HitEnemyHead(c);
        Explode();
    }

    private void Explode()
    {

        GameObject boom = ObjPool.GetPooledObject(typeof(Painsplosion));
        // The explosion takes the FinalDamage that OnCollisionEnter2D computed just before calling
        // the hit handler.
        boom.GetComponent<Painsplosion>().Damage = FinalDamage;
        boom.transform.position = transform.position;
        boom.SetActive(true);
        DestroyBullet();
    }
}
