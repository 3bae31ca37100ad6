/*
 * Relays hits and status effects on a monster's head to components found on its parents. Head
 * damage goes to the MonsterSensorModule's head handler, followed by HitHead. Other damage goes to
 * the sensor's brain handler, followed by a randomly chosen hit sound. Debuff and burn values go
 * to the parent EnemyScript. Components are looked up on each call rather than cached.
 */
using UnityEngine;
using static CustomDataTypes;

public class MonsterHeadScript : MonoBehaviour
{
    
    // Use this for initialization
    void Start ()
    {
      
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void ApplyDamageToHead(int val)
    {
        GetComponentInParent<MonsterSensorModule>().ApplyDamageToHead(val);
        OnHitHead();
    }

    public void ApplyDamageToShit(int val)
    {
        GetComponentInParent<MonsterSensorModule>().ApplyDamageToBrain(val);

        // Each else-if rolls a new chance only after the previous roll failed; Enemy_Hit_1 plays
        // when all three fail.
        if (MyTools.GetChance(60))
        {
            SoundManager.PlaySoundFx("Enemy_Hit_3");
        }
        else if (MyTools.GetChance(15))
        {
            SoundManager.PlaySoundFx("Enemy_Hit_3");
        }
        else if (MyTools.GetChance(15))
        {
            SoundManager.PlaySoundFx("Enemy_Hit_2");
        }
        else
            SoundManager.PlaySoundFx("Enemy_Hit_1");
    }

    private void OnHitHead()
    {
        MonsterSensorModule sensor = GetComponentInParent<MonsterSensorModule>();
        // With no parent sensor, the head-hit notification is skipped.
        if (sensor != null)
        {
            sensor.HitHead();
        }
    }

    public void ApplyDebuff(StatusEffect debuff)
    {
        GetComponentInParent<EnemyScript>().ApplyDebuff(debuff);
    }

    public void ApplyBurnDuration(int burnDuration)
    {
        GetComponentInParent<EnemyScript>().ApplyBurnDuration(burnDuration);
    }

    public void ApplyBurnDamage(float burnDamagedps)
    {
        GetComponentInParent<EnemyScript>().ApplyBurnDamage(burnDamagedps);
    }

    public void ApplyBurnDamageBase(int burnDamageBase)
    {
        GetComponentInParent<EnemyScript>().ApplyBurnDamageBase(burnDamageBase);
    }
}
