/*
 * Charging enemy whose movement is a charge that shows a smoke trail. On its charge impact or on
 * death it spawns one pooled Chargesplosion carrying ExplosionDamage and deactivates itself. The
 * impact also sends Joe ApplyDamage scaled by DamageModifierCharge. Stunning or hitting it hides
 * the trail that StartCharge shows, and Deactivate raises OnKilled before handing off to the base.
 */
using System;
using UnityEngine;

public class Chargeosaurus : EnemyScript
{
    private const float KnockBackMaxForce = 2f;
    public float DamageModifierCharge = 5f;
    public GameObject Shadow;
    public int ExplosionDamage = 300;
    private bool _hasExploded;
    public ParticleSystem SmokeTrailEffect;
    private float _knockBackForce = KnockBackMaxForce; 

    protected override void OnEnable()
    {
        base.OnEnable();
        // Runs on every enable, and _hasExploded is cleared so a reused pooled instance can
        // explode again.
        Brain.IsCharger = true;
        Shadow.SetActive(true);
        _hasExploded = false;
    }

    protected override void Start()
    {
        base.Start();
        Animations[0] = "BlueWalk";
        Animations[1] = "BlueHit";
        Animations[2] = "BlueAttackLoop";
        Animations[3] = "BlueDead";
        Animations[4] = "BlueIdle";
        Animations[5] = "BlueIdle";
        Animations[6] = "BlueIdle";
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void StartAttack()
    {
        // Goes straight to the impact without calling base.StartAttack.
        ChargeImpact();
    }

    protected override void OnDeath()
    {
        base.OnDeath();
        Shadow.SetActive(false);
        if (MyTools.GetChance(15))
        {
            SoundManager.PlaySoundFx("Enemy_Hit_6");
        }
        Explode();
    }

    /// <summary>
    /// _hasExploded limits this to one explosion per activation, even when impact and death both call it.
    /// </summary>
    private void Explode()
    {
        if (_hasExploded)
        {
            return;
        }
        _hasExploded = true;
        GameObject boom = ObjPool.GetPooledObject(typeof(Chargesplosion));
        boom.GetComponent<Chargesplosion>().Damage = ExplosionDamage;
        SoundManager.PlaySoundFx("Bomb");
        // Position is set before SetActive because Chargesplosion gathers its victims in OnEnable
        // around its current position.
        boom.transform.position = transform.position;
        boom.SetActive(true);
        Deactivate();
    }

    public override void Kill()
    {
        base.Kill();
        Shadow.SetActive(false);
        if (MyTools.GetChance(15))
        {
            SoundManager.PlaySoundFx("Enemy_Hit_6");
        }
    }

    protected override void StartMove()
    {
        StartCharge();
    }

    protected override void BeginStun()
    {
        base.BeginStun();

        SmokeTrailEffect.enableEmission = false;
        SmokeTrailEffect.gameObject.SetActive(false);
    }

    protected override void GetHit()
    {
        base.GetHit();

        SmokeTrailEffect.enableEmission = false;
        SmokeTrailEffect.gameObject.SetActive(false);
    }

    protected override void StartCharge()
    {
        base.StartCharge();
        Ani.Play("BlueCharge");
        SmokeTrailEffect.enableEmission = true;
        SmokeTrailEffect.gameObject.SetActive(true);
    }

    protected override void Charge()
    {
        base.Charge(); 
        Move();
    }

    protected override void Move()
    {
        // Translates four times per call. With Speed 1, all multipliers 1 and deltaTime 0.02, each
        // step is 0.4 units left and the frame moves 1.6.
        for (int i = 0; i < 4; i++)
        {
            if (IsSpeedBuffed)
            {
                transform.Translate(-Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 20.0f, 0, 0);
            }
            else
            {
                transform.Translate(-Brain.Speed * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 20, 0, 0);
            }
        }
    }

    protected override void ChargeHitJoe()
    {
        base.ChargeHitJoe();
        CalculateDamage();
        Joe.SendMessage("ApplyDamage", FinalDamage * DamageModifierCharge);
    }

    protected override void ChargeImpact()
    {
        base.ChargeImpact();
        // Explode deactivates this enemy first, but the method still runs on. Joe then receives
        // FinalDamage * DamageModifierCharge, for example 10 * 5 = 50.
        Explode();
        CalculateDamage();
        Joe.SendMessage("ApplyDamage", FinalDamage * DamageModifierCharge);
    }

    /// <summary>
    /// Each end of frame pushes right by a fifth of the remaining force and lowers the force by
    /// deltaTime * 6; from the starting 2 this lasts about a third of a second.
    /// </summary>
    private System.Collections.IEnumerator ImpactKnockback()
    {
        while (_knockBackForce > 0)
        {
            yield return new WaitForEndOfFrame();
            transform.Translate(_knockBackForce / 5.0f, 0, 0);
            _knockBackForce -= (Time.deltaTime * 6);
        }
    }
    private float LaunchInAirFunc(float kf, float kfMax)
    {
        // Fourth power of the distance from the midpoint, with its sign kept: kfMax 2 gives -1 at
        // kf 0, 0 at kf 1 and 1 at kf 2.
        return (Mathf.Pow(kf - (kfMax / 2), 4) * Math.Sign(kf - (kfMax / 2)));
    }

    protected override void RecoverFromCharge()
    {
        base.RecoverFromCharge();
    }

    public override void Deactivate()
    {
        if (OnKilled != null)
        {
            OnKilled(this);
        }
        base.Deactivate();
    }
}
