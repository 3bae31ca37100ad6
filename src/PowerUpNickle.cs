/*
 * Gives the player a smaller coin reward when the power-up is used. It plays a sound, shows a
 * pooled Coinsposion and adds the scaled amount to Coins and Score. It then sends the same value
 * through GiveBounty and finishes with the base activation.
 */
using UnityEngine;

public class PowerUpNickle : PowerUpScript
{
  public static event EventHub.BountyTransmitter GiveBounty;

  public int   BaseAmount           = 50;
  public float UpgradePerLevel      = 1f;

  public override void ActivatePowerUp ()
  {
    SoundManager.PlaySoundFx("Coins");

    GameObject   go   = ObjectPoolExplosions.GetPooledObject(typeof (Coinsposion));
    go.transform.position = transform.position;
    go.SetActive(true);

    // With 50 base, 1 per level, level 3 and Factor 1, the amount is 50 + 100 = 150.
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += (BaseAmount + (int)(BaseAmount
      * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor ;
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score += (BaseAmount + (int)(BaseAmount
      * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor ;


    if (GiveBounty != null)
      GiveBounty(transform.position, (BaseAmount + (int)(BaseAmount * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor );

    base.ActivatePowerUp();
  }

  #region Touch controls

  /// <summary>
  /// If timeScale is zero the press is ignored; otherwise pressing alone collects the pickup.
  /// </summary>
  protected override void OnMouseDown ()
  {
    if (Time.timeScale <= 0)
        return;

    PowerUpClickedUp();
  }
  /// <summary>
  /// The empty drag and release overrides replace the base handlers.
  /// </summary>
  protected override void OnMouseDrag ()
  {
  }
  protected override void OnMouseUp ()
  {
  }
  #endregion
}
