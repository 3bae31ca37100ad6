/*
 * Forwards hits on a boss head to the assigned OverDorkSensorModule, which must be set in the
 * Inspector. Both damage entry points apply head damage and then call HitHead. The debuff and burn
 * entry points accept their arguments and do nothing.
 */
using UnityEngine;
using static CustomDataTypes;

public class BossHeadScript : MonoBehaviour
{
    public OverDorkSensorModule Sensor;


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
        Sensor.ApplyDamageToHead(val);
        OnHitHead();       
        
    }

    /// <summary>
    /// Calls the same sensor method as ApplyDamageToHead, so both entry points behave the same
    /// here.
    /// </summary>
    public void ApplyDamageToShit(int val)
    {
        Sensor.ApplyDamageToHead(val);
        OnHitHead();

    }

    private void OnHitHead()
    {
        Sensor.HitHead();        
    }

    public void ApplyDebuff(StatusEffect debuff)
    {
    }

    public void ApplyBurnDuration(int burnDuration)
    {
    }

    public void ApplyBurnDamage(float burnDamagedps)
    {
    }

    public void ApplyBurnDamageBase(int burnDamageBase)
    {
    }
}
