/*
 * A variant of RailGunBullet that keeps all of its hit behaviour. Its overrides only call the base
 * and set the same weapon index 5, so it uses that weapon's stored level.
 */
using UnityEngine;

public class RailGunBulletv2 : RailGunBullet
{

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        WeaponIdx = 5;
        base.OnEnable();
    }

    void Update()
    {
        base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

    }


}
