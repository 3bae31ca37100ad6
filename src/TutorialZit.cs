/*
 * Tutorial enemy built on EnemyScript with ZitWurst animations. It reports its death through
 * OnDeadTutorialZit from both OnDeath and Kill. Its Brain.DamageReduction is set to 1 after a bad
 * tutorial shot and to 0 after a correct one.
 */
using UnityEngine;

public class TutorialZit : EnemyScript
{
	/// <summary>
	/// This is a public delegate field, not an event, so any code can assign or invoke it.
	/// </summary>
	public EventHub.SimpleTransmitter OnDeadTutorialZit;

	protected override void OnEnable()
	{
		base.OnEnable();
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
		base.Start();
		Animations[0] = "ZitWurstIdle";
		Animations[1] = "ZitWurstHit";
		Animations[2] = "ZitWurstIdle";
		Animations[3] = "ZitWurstDie";
		Animations[4] = "ZitWurstIdle";
		Animations[5] = "ZitWurstIdle";
		Animations[6] = "ZitWurstIdle";

	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void OnDeath()
	{
		base.OnDeath();
		if(OnDeadTutorialZit != null)
			OnDeadTutorialZit();
	}

    public override void Kill()
    {
        base.Kill();
        if (OnDeadTutorialZit != null)
            OnDeadTutorialZit();
    }

    public void MakeInvincible()
	{
		Brain.DamageReduction = 1f;
	}

	public void MakeSquishy()
	{
		Brain.DamageReduction = 0f;
	}
	
	/// <summary>
	/// Empty overrides: calls to CheckDistanceFromJoe and KnockBack do nothing for this enemy.
	/// </summary>
	protected override void CheckDistanceFromJoe()
	{
	}

	protected override void KnockBack()
	{
	}
}
