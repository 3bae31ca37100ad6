using UnityEngine;

public class PowerUpHealth : PowerUpScript
{
  public int   Heal;
  public float HealIncreasePerLevel;

  void Start ()
  {
    // This runs in Start, after OnEnable has set Level, and adds onto the current Heal. Example:
    // 20 at level 2 with 0.5 per level gives 30.
    Heal = Heal + (int)(Heal * HealIncreasePerLevel * (Level - 1));
  }

  public override void ActivatePowerUp ()
  {
    SoundManager.PlaySoundFx("Hit_04");
    base.ActivatePowerUp();
  }

  #region touch controls

  protected override void OnMouseDown ()
  {
    if (Time.timeScale <= 0)
        return;

    PowerUpClickedUp();
  }
  protected override void OnMouseDrag ()
  {
  }
  protected override void OnMouseUp ()
  {
  }

  #endregion
}
