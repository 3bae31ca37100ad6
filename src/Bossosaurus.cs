/*
 * Boss dinosaur enemy built on EnemyScript. It swaps in its own animation names and re-raises its
 * Brain's health changes and its death through its own static events. It also toggles
 * IsInvincibile, which DinoBossSensorModule reads to ignore hits. The flag is set on enable and in
 * every Move, and cleared in CooldownAttack, after StartAttack has screamed and shaken the camera.
 */
using System;
using UnityEngine;

public class Bossosaurus : EnemyScript
{
    private int _bossHealth;
    /// <summary>
    /// `new` hides the EnemyScript member of the same name, so listeners must subscribe on
    /// Bossosaurus itself to hear boss health and death.
    /// </summary>
    public new static event  EventHub.DoubleIntTransmitter  OnDinoBossAffectHealth;
    public static event EventHub.SimpleIntTransmitter OnScream;
    public new static event  EventHub.SimpleTransmitter  OnDinoBossDead;
    internal bool IsInvincibile;
    protected override void Start() 
    {
        base.Start();
        // Runs after base.Start so these names replace whatever the base stored; slots 4 and 6
        // share the same idle clip.
        Animations[0] = "DinoBossWalk2";
        Animations[1] = "DinoBossHit2";
        Animations[2] = "DinoBossAttack";
        Animations[3] = "DinoBossDead";
        Animations[4] = "DinoBossIdle";
        Animations[5] = "DinoBossIdle2";
        Animations[6] = "DinoBossIdle";
    }
    
    protected override void Update() 
    {
        base.Update();
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        Brain.OnModifiedHealthTo += AffectHealth;
        IsInvincibile = true;
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        // Unity's bool check is false for a destroyed Brain as well as a null one, so
        // unsubscribing is skipped in either case.
        if (!Brain)
        {
            return;
        }
        Brain.OnModifiedHealthTo -= AffectHealth;
    }

    protected override void SortMansters()
    {
        // Only z changes, to HeightOffset + 6; for example, HeightOffset 2 gives z 8.
        transform.position = new Vector3(transform.position.x, transform.position.y, HeightOffset + 6);
    }
    
    private void AffectHealth(int currentHealth, int maxHealth)
    {
        if (OnDinoBossAffectHealth != null)
        { 
            OnDinoBossAffectHealth(currentHealth, maxHealth);
        }
    }
    
    protected override void StartAttack()
    {
        base.StartAttack();
        SoundManager.PlaySoundFx("DinoBossScream");
        ForceAnimate("DinoBossBattleCry");
        CustomUnitySingleton<CameraShakeV2>.Instance.Shake(.2f, 2f);
        if (OnScream != null)
        {
            OnScream(UnityEngine.Random.Range(0, 1));
        }
    }
    
    protected override void CooldownAttack()
    {
        AnimateMonster(6);
        IsInvincibile = false;
    }
    
    protected override void OnDeath()
    {
        base.OnDeath();
        if (OnDinoBossDead != null)
        {
            OnDinoBossDead();
        }
    }
    
    protected override void Move()
    {
        base.Move();
        IsInvincibile = true;
    }
    
    /// <summary>
    /// Knockback and buffs get empty bodies, so these calls leave the boss unchanged.
    /// </summary>
    protected override void KnockBack()
    {}

    public override void Buff(int val)
    {}

}
