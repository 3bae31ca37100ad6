/*
 * Bomber enemy that throws pooled EggProjectile objects at Joe. The first time its health fraction
 * falls to DropsEggAtHealth, it triggers the Brain's DropEggSensor, and DropEgg spawns an egg at
 * FiringPosition without any force. FlyAwayInShame moves it up and to the left. Deactivate raises
 * OnKilled before the base runs.
 */
using UnityEngine;

public class Eggosaurus : EnemyScript
{
    public Transform FiringPosition;
    public float ImprecisionRange = 1f;
    [Range(0f,1f)]
    public float DropsEggAtHealth = 0.25f;
    private bool _hasDroppedEgg;
    protected override void OnEnable()
    {
        base.OnEnable();
        Brain.IsBomber = true;
        // Cleared on each enable so a reused pooled instance can drop its egg again; the health
        // handler is added here and removed in OnDisable.
        _hasDroppedEgg = false;
        Brain.OnHealthChangedTo += HealthChangedTo;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Brain.OnHealthChangedTo -= HealthChangedTo;
    }
        
    protected override void Start()
    {
        base.Start();
        Animations[0] = "OrangeThrow";
        Animations[1] = "OrangeHit";
        Animations[2] = "OrangeThrow";
        Animations[3] = "OrangeDead";
        Animations[4] = "OrangeThrow";
        Animations[5] = "OrangeFly";
        Animations[6] = "OrangeThrow";
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void StartAttack()
    {
        base.StartAttack();
        GameObject projectile = ObjPool.GetPooledObject(typeof(EggProjectile));
        CalculateDamage();
        // Damage is copied onto the projectile before it is activated.
        projectile.GetComponent<EggProjectile>().FinalDamage = FinalDamage;
        projectile.transform.position = FiringPosition.position;
        projectile.transform.rotation = FiringPosition.rotation;
        projectile.SetActive(true);
        // Vector from Joe to the firing point; it is normalized, then turned around by the -5000
        // factor so the throw heads toward Joe.
        Vector3 force = new Vector3(FiringPosition.position.x - Joe.transform.position.x,
            FiringPosition.position.y - Joe.transform.position.y,
            FiringPosition.position.z - Joe.transform.position.z);
        force.Normalize();
        // Jitter from 0 to ImprecisionRange is added to x and y before scaling, with no
        // renormalizing. Direction (1, 0) with jitter (0.3, 0.1) gives a force of (-6500, -500).
        Vector2 finalForce = new Vector2(force.x + Random.Range(0.0f, ImprecisionRange), force.y + Random.Range(0.0f, ImprecisionRange));
        finalForce *= -5000;
        projectile.GetComponent<Rigidbody2D>().AddForce(finalForce);
    }

    protected override void FlyAwayInShame()
    {
        base.FlyAwayInShame();
        if (IsSpeedBuffed)
        {
            // Upward speed is four times the leftward speed, 40 against 10 per unit of
            // Brain.Speed.
            transform.Translate(-(Brain.Speed*SpeedIncrease*MovementSpeedMultiplier*FinalSpeedVariation*Time.deltaTime*10.0f), (Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 40.0f), 0);
        }
        else
        {
            transform.Translate(-(Brain.Speed *MovementSpeedMultiplier*FinalSpeedVariation* Time.deltaTime * 10.0f), (Brain.Speed* MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 40.0f), 0);
        }
    }

    public override void Deactivate()
    {
        if (OnKilled != null)
        {
            OnKilled(this);
        }
        base.Deactivate();
    }

    private void HealthChangedTo(float health, float maxHealth)
    {
        if (_hasDroppedEgg)
        {
            return;
        }
        // Health 20 of 100 is 0.2, at or below the default 0.25, so the sensor fires; the flag
        // keeps later hits from firing it again.
        if ((health / maxHealth)<=DropsEggAtHealth)
        {
            _hasDroppedEgg = true;
            Brain.SensorTriggered("DropEggSensor");
            print("HealthBelowThreshold");
        }
    }

    protected override void DropEgg()
    {
        base.DropEgg();
        print("DroppedEgg");
        GameObject projectile = ObjPool.GetPooledObject(typeof(EggProjectile));
        CalculateDamage();
        projectile.GetComponent<EggProjectile>().FinalDamage = FinalDamage;
        projectile.transform.position = FiringPosition.position;
        projectile.transform.rotation = FiringPosition.rotation;
        projectile.SetActive(true);
    }
}
