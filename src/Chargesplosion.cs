/*
 * Pooled explosion that hits everything in a square around it the moment it is enabled. Enemy weak
 * spots go to HitEnemy and sticky objects to TriggerSticky. It disables itself once LifeTime has
 * run out.
 */
using System;
using UnityEngine;

public class Chargesplosion : Painsplosion
{
    private int _enableCount;
    private Collider2D[] _explosionVictimsC;

    protected override void Start()
    {
        base.Start();
    }
    
    protected override void OnEnable()
    {
        // The first enable is silent; every later enable plays the explosion sound.
        if (_enableCount == 0)
        {
            _enableCount += 1;
        }
        else
        {
            SoundManager.PlaySoundFx("Explode_Melrador");
        }
        if (_explosionVictimsC == null)
        {
            // Allocated once and reused, so at most 50 colliders are handled per blast.
            _explosionVictimsC = new Collider2D[50];
        }
        LifeTimeCounter = LifeTime;
        GetExplosionArea();
        if (BoomEffects.Length > 0)
        {
            BoomText.sprite = BoomEffects[UnityEngine.Random.Range(0, BoomEffects.Length)];
        }
    }

    private void GetExplosionArea()
    {
        // Corners of a square of side 2 * Radius centred on the explosion: Radius 3 at (0, 0)
        // spans (-3, 3) to (3, -3).
        Vector2 circleA = new Vector2(transform.position.x - Radius, transform.position.y + Radius);
        Vector2 circleB = new Vector2(transform.position.x + Radius, transform.position.y - Radius);
        Physics2D.OverlapAreaNonAlloc(circleA, circleB, _explosionVictimsC);
        if (_explosionVictimsC == null)
        {
            return;
        }
        for (int i = 0; i < _explosionVictimsC.Length; i++)
        {
            if (_explosionVictimsC[i] == null)
            {
                break;
            }
            if (_explosionVictimsC[i].gameObject == null)
            {
                continue;
            }
            if (_explosionVictimsC[i].gameObject.tag == "EnemyWeakspot")
            {
                HitEnemy(_explosionVictimsC[i]);
            }
            else if (_explosionVictimsC[i].gameObject.tag == "Sticky")
            {
                TriggerSticky(_explosionVictimsC[i]);
            }
        }
        // Clearing the buffer lets the next blast stop at its first null instead of reaching
        // colliders left over from this one.
        for (int i = 0; i < _explosionVictimsC.Length; i++)
        {
            _explosionVictimsC[i] = null;
        }
    }

    protected override void Update()
    {
        base.Update();
        LifeTimeCounter -= Time.deltaTime;
        if (LifeTimeCounter < 0)
        {
            DisableExlosion();
        }
    }
}
