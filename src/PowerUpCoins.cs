/*
 * Gives the player coins when the power-up is used. It plays a sound, shows a pooled Coinsposion
 * at this spot and adds the scaled amount to both Coins and Score. It then reports that amount
 * through GiveBounty before the base activation runs.
 */
using UnityEngine;

public class PowerUpCoins : PowerUpScript
{
  public static event EventHub.BountyTransmitter GiveBounty;

  public int   BaseAmount           = 500;
  public float UpgradePerLevel      = 1f;

  public override void ActivatePowerUp ()
  {
    SoundManager.PlaySoundFx("Coins");

    GameObject   go   = ObjectPoolExplosions.GetPooledObject(typeof (Coinsposion));
    go.transform.position = transform.position;
    go.SetActive(true);

    // With 500 base, 1 per level, level 2 and Factor 2, the amount is (500 + 500) * 2 = 2000,
    // which is added to Coins here and to Score next.
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += (BaseAmount + (int)(BaseAmount * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor ;
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score += (BaseAmount + (int)(BaseAmount * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor ;


    if (GiveBounty != null)
      GiveBounty(transform.position, (BaseAmount + (int)(BaseAmount * UpgradePerLevel * (Level - 1))) * CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor );

    base.ActivatePowerUp();
  }

  #region Touch controls

  /// <summary>
  /// Zero timeScale blocks the press, and the pickup fires on press rather than on release.
  /// </summary>
  protected override void OnMouseDown ()
  {
    if (Time.timeScale <= 0)
        return;

    PowerUpClickedUp();
  }
  /// <summary>
  /// The empty overrides replace the base drag and release handlers, so nothing happens on them.
  /// </summary>
  protected override void OnMouseDrag ()
  {
  }
  protected override void OnMouseUp ()
  {
  }
  #endregion
}
