/*
 * Specialises EnemyScript for the Carl enemy. It fills the shared animation-name slots after the
 * base Start and sends this attack's computed damage to the player object when an attack starts. A
 * separate shadow object is shown on enable and hidden on death or kill, either of which may also
 * play a hit sound.
 */
using UnityEngine;

public class CarlEnemy : EnemyScript
{
    public GameObject Shadow;

    protected override void OnEnable()
    {
        base.OnEnable();
        Shadow.SetActive(true);
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        Animations[0] = "CarlWalk";
        Animations[1] = "CarlHit";
        Animations[2] = "CarlAttack";
        Animations[3] = "CarlDead";
        Animations[4] = "CarlIdle";
        Animations[5] = "CarlIdle";
        Animations[6] = "CarlIdle";
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void StartAttack()
    {
        base.StartAttack();
        
        // FinalDamage is recomputed right before sending, so ApplyDamage receives this attack's
        // value.
        CalculateDamage();
        Joe.SendMessage("ApplyDamage", FinalDamage);
        SoundManager.PlaySoundFx("Slash2");
    }


    protected override void OnDeath()
    {
        base.OnDeath();
        Shadow.SetActive(false);

        if (MyTools.GetChance(15)) SoundManager.PlaySoundFx("Enemy_Hit_6");
    }

    public override void Kill()
    {
        base.Kill();
        Shadow.SetActive(false);
        if (MyTools.GetChance(15)) SoundManager.PlaySoundFx("Enemy_Hit_6");
    }
  
}
