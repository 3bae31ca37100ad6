/*
 * A small sub-bullet that stays unarmed for ArmTime seconds after being enabled. Once armed,
 * trigger contact with an enemy body applies the base debuff, sets off a Painsplosion carrying
 * FinalDamage, and removes it.
 */
using UnityEngine;

public class ClusterMini : Bullet {

    public float ArmTime = 0.5f;
    private bool _isArmed;
    private float _armTimer;

    protected override void OnEnable()
    {
        base.OnEnable();
        _isArmed = false;
        _armTimer = ArmTime;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        _armTimer -= Time.deltaTime;
        if (_armTimer > 0)
        {
            return;
        }

        _isArmed = true;
    }

    protected override void CollidedEnemy(Collider2D c)
    {
        // Contacts during the arming delay are ignored, so a piece spawned inside an enemy does
        // not go off at once.
        if (!_isArmed)
        {
            return;
        }

        base.CollidedEnemy(c);
        GameObject boom = ObjPool.GetPooledObject(typeof(Painsplosion));
        boom.GetComponent<Painsplosion>().Damage = FinalDamage;
        boom.transform.position = transform.position;
        boom.SetActive(true);
        DestroyBullet();
    }


}
