/*
 * Tutorial enemy built on EnemyScript, with a shadow and Carl animations. CharacterControl's
 * tutorial shot events set its Brain.DamageReduction to 1 after a bad shot and to 0 after a
 * correct one.
 */
using UnityEngine;

public class TutorialCarl : EnemyScript
{
	public GameObject Shadow;
	public EventHub.SimpleTransmitter OnDeadTutorialCarl;

	protected override void OnEnable()
	{
		base.OnEnable();
		Shadow.SetActive(true);
		CharacterControl.OnFiredBadlyTutorial += MakeInvincible;
		CharacterControl.OnFiredCorrectlyTutorial += MakeSquishy;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		CharacterControl.OnFiredBadlyTutorial -= MakeInvincible;
		CharacterControl.OnFiredCorrectlyTutorial -= MakeSquishy;
	}

	protected override void Start()
	{
		// Base Start runs first so these names replace any it assigned; slots 4 to 6 all reuse the
		// idle clip.
		base.Start();
		Animations[0] = "CarlIdle";
		Animations[1] = "CarlHit";
		Animations[2] = "CarlAttack";
		Animations[3] = "CarlDead";
		Animations[4] = "CarlIdle";
		Animations[5] = "CarlIdle";
		Animations[6] = "CarlIdle";

	}

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Both death paths, OnDeath and Kill, hide the shadow and raise OnDeadTutorialCarl. OnDeath
	/// plays its sound only when MyTools.GetChance(15) returns true.
	/// </summary>
	protected override void OnDeath()
	{
		base.OnDeath();
		if(MyTools.GetChance(15))
			SoundManager.PlaySoundFx("Enemy_Hit_6");

		if(OnDeadTutorialCarl != null)
			OnDeadTutorialCarl();
		Shadow.SetActive(false);
	}

	public void MakeInvincible()
	{
		Brain.DamageReduction = 1f;
	}

	public void MakeSquishy()
	{
		Brain.DamageReduction = 0f;
	}

	public override void Kill()
	{
		base.Kill();
		SoundManager.PlaySoundFx("Enemy_Hit_6");
		if(OnDeadTutorialCarl != null)
			OnDeadTutorialCarl();
		Shadow.SetActive(false);
	}

	protected override void KnockBack()
	{
	}
}
