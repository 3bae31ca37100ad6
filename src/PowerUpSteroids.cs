/*
 * Holds the steroid boost stats and scales all four by Level in Start. Its activation plays a
 * sound after the base step, and pressing collects it unless the game is paused.
 */
using UnityEngine;

public class PowerUpSteroids : PowerUpScript
{
  public float Duration;
  public float Damage;
  public float AttackSpeed;
  public float DamageReduction;

  public float DurationIncreasePerLevel = 0.25f;
  public float DamageIncreasePerLevel = 0.25f;
  public float AttackSpeedIncreasePerLevel = 0.25f;
  public float DamageReductionIncreasePerLevel = 0.25f;

  protected override void OnEnable ()
  {
    base.OnEnable();
  }

  void Start ()
  {
    // With 10 duration, 0.25 per level and level 3, the result is 10 + 5 = 15. All math is float,
    // so nothing is truncated. Start runs once per object.
    Duration         += Duration * DurationIncreasePerLevel * (Level - 1);
    Damage           += Damage * DamageIncreasePerLevel * (Level - 1);
    AttackSpeed      += AttackSpeed * AttackSpeedIncreasePerLevel * (Level - 1);
    DamageReduction  += DamageReduction * DamageReductionIncreasePerLevel * (Level - 1);
  }

  public override void ActivatePowerUp ()
  {
    // The base step runs here before the sound.
    base.ActivatePowerUp();

    SoundManager.PlaySoundFx("Strength");
  }

  #region Touch controls

  /// <summary>
  /// Zero timeScale blocks collection.
  /// </summary>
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
