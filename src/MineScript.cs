/*
 * A bullet that, on hitting an enemy's body or head, takes an explosion from the pool, gives it
 * this bullet's final damage and position, then deactivates itself.
 */
using UnityEngine;

public class MineScript : Bullet {

    protected override void Start () {
        base.Start();
    }
    protected override void OnEnable(){
        // Resets per-shot state each time it is enabled, so a reused object starts fresh.
        IntermediateDamage = BaseDamage.x;
        CurrentLifeTime = LifeTime;
        transform.rotation = Quaternion.identity;
    }
	// Update is called once per frame
	protected override void Update () {
        base.Start();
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
    void Explode()
    {
        GameObject boom = ObjPool.GetPooledObject(typeof(Minesplosion));
        boom.GetComponent<Minesplosion>().Damage = FinalDamage;
        boom.transform.position = this.transform.position;
        boom.SetActive(true);
        DestroyBullet();
    }
    protected override void CalculateDamage()
    {
        IntermediateDamage = Random.Range(BaseDamage.x, BaseDamage.y);
        // Truncates the roll: BaseDamage (10, 20) rolling 14.7 gives 14.
        FinalDamage = (int)IntermediateDamage;
    }
    protected override void DestroyBullet()
    {     
        // Deactivates rather than destroys.
        gameObject.SetActive(false);
    }
}
