/*
 * Ground enemy with a shadow object. After base.Start it names its clips for animation slots 0 to
 * 6, with slots 4 to 6 all idle. Its attack damages Joe through ApplyDamage as soon as the attack
 * starts. On death or Kill it hides the shadow, which OnEnable shows again on reuse, and it plays
 * an extra hit sound when MyTools.GetChance(15) passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spikeosaurus : EnemyScript 
{
	public GameObject Shadow;

	protected override void OnEnable()
	{
		base.OnEnable();
		Shadow.SetActive(true);
	}
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		Animations[0] = "RedWalk2";
		Animations[1] = "RedHit";
		Animations[2] = "RedAttack";
		Animations[3] = "RedDead";
		Animations[4] = "RedIdle";
		Animations[5] = "RedIdle";
		Animations[6] = "RedIdle";

	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	protected override void StartAttack()
	{
		base.StartAttack();
		CalculateDamage();
		Joe.SendMessage("ApplyDamage", FinalDamage);
		SoundManager.PlaySoundFx("Slash2");
	}
	protected override void OnDeath()
	{
		base.OnDeath();
		Shadow.SetActive(false);
		if (MyTools.GetChance(15))
		{
			SoundManager.PlaySoundFx("Enemy_Hit_6");
		}
	}

	override public void Kill()
	{
		base.Kill();
		Shadow.SetActive(false);
		if (MyTools.GetChance(15))
		{
			SoundManager.PlaySoundFx("Enemy_Hit_6");
		}
	}

}
