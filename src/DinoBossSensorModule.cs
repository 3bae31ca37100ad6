/*
 * Sensor for the boss that drops every damage, debuff and hit report while the Bossosaurus on the
 * same object is invincible, and forwards it to the Brain otherwise. With no Bossosaurus component
 * nothing is blocked.
 */
using UnityEngine;

public class DinoBossSensorModule : MonsterSensorModule
{
    private Bossosaurus _bossOsaurus;
    protected override void Awake()
    {
        base.Awake();
        _bossOsaurus = GetComponent<Bossosaurus>();
    }

    public override void ApplyDamageToBrainFlashless(int value)
    {
        // Unity's bool check treats a missing or destroyed boss as false, so the guard then lets
        // the call through.
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        Brain.TakeDamageFlashless(value);
    }

    public override void ApplyDamageToBrain(int value)
    {
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        Brain.TakeDamage(value);
    }

    public override void ApplyDamageToHead(int value)
    {
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        // Head hits count double: 30 damage becomes 60.
        Brain.TakeDamage(value * 2);
    }
    
    public override void ApplyDebuff(CustomDataTypes.StatusEffect debuff)
    {
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        // The debuff reaches the Brain as the name of the enum value.
        Brain.SensorTriggered(debuff.ToString());
    }

    public override void HitHead()
    {
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        Brain.SensorTriggered(HIT_HEAD_SENSOR);
        if (MyTools.GetChance(60))
        {
            return;
        }
        if (MyTools.GetChance(15))
        {
            return;
        }
        if (MyTools.GetChance(15))
        {
            return;
        }
    }

    public override void Hit()
    {
        if (_bossOsaurus && _bossOsaurus.IsInvincibile)
        {
            return;
        }
        Brain.SensorTriggered(HIT_SENSOR);
    }
}
