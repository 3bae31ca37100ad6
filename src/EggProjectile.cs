/*
 * Egg thrown by Eggosaurus; it only defers to EnemyBullet's Start and Update.
 */
using UnityEngine;

public class EggProjectile : EnemyBullet
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }
}
