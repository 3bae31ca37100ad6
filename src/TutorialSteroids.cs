/*
 * Tutorial steroid power-up that can be activated only after God.OnStartSteroidTutorial fires,
 * which also plays its pop-in clip. A successful activation then raises OnRoidTutorial.
 */
using UnityEngine;

public class TutorialSteroids : PowerUpSteroids
{
	private bool _isActivated;

	public static event EventHub.SimpleTransmitter OnRoidTutorial;

	protected override void OnEnable()
	{
		base.OnEnable();
		God.OnStartSteroidTutorial += MakeActivatable;
		_isActivated = false;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		God.OnStartSteroidTutorial -= MakeActivatable;
	}

	private void MakeActivatable()
	{
		_isActivated = true;
		GetComponent<Animator>().Play("SteroidTutorialPopIn1");
	}

	public override void ActivatePowerUp()
	{
		if(!_isActivated) return;

		base.ActivatePowerUp();

		if(OnRoidTutorial != null)
			OnRoidTutorial();

	}

	/// <summary>
	/// Mouse press and release go straight to PowerUpClicked and PowerUpClickedUp in place of the
	/// base handlers.
	/// </summary>
	protected override void OnMouseDown()
	{
		PowerUpClicked();
	}

	protected override void OnMouseUp()
	{
		PowerUpClickedUp();
	}

}
