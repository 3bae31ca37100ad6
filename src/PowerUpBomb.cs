/*
 * Runs when the bomb power-up is used: it raises OnExplode, shakes the camera, and places a pooled
 * Painsplosion here with damage scaled by Level, then hands off to the base activation.
 */
using UnityEngine;

public class PowerUpBomb : PowerUpScript
{
  public static event EventHub.SimpleTransmitter OnExplode;

  public int   ExplosionsDamage;

  public float DamageIncreasePerLevel = 0.2f;

  public override void ActivatePowerUp ()
  {
    if (OnExplode != null)
      OnExplode();

    CustomUnitySingleton<CameraShakeV2>.Instance.Shake(0.25f, 0.15f);

    GameObject    go       = ObjectPoolExplosions.GetPooledObject(typeof (Painsplosion));
    Painsplosion  explosion = go.GetComponent<Painsplosion>();
    // With 100 base damage and 0.2 per level, level 3 gives 100 + (int)40 = 140.
    explosion.Damage     = ExplosionsDamage + (int)((Level - 1) * DamageIncreasePerLevel * ExplosionsDamage);
    go.transform.position = transform.position;
    go.SetActive(true);
        
    base.ActivatePowerUp();
  }
}
