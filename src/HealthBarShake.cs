/*
 * Shakes a UI health bar for 0.2 seconds whenever EventHub reports a health value of zero or less,
 * offsetting its anchored position around the spot recorded in Start.
 */
using System;
using UnityEngine;

public class HealthBarShake : MonoBehaviour
{
    private Vector2 _initPos;
    private bool _isShaking;
    private float _amplitude = .1f;

    void OnEnable()
    {
        EventHub.OnJoeAffectHealth += ShakeDatThing;
    }

    void OnDisable()
    {
        EventHub.OnJoeAffectHealth -= ShakeDatThing;
    }

    void Start()
    {
        _initPos = GetComponent<RectTransform>().anchoredPosition;
    }

    void Update()
    {
        if (_isShaking)
        {
            // Each frame picks a new random offset inside a circle of radius _amplitude, up to 12
            // units after a hit.
            GetComponent<RectTransform>().anchoredPosition = _initPos + UnityEngine.Random.insideUnitCircle * _amplitude;
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = _initPos;
        }
    }

    public void ShakeDatThing(int value)
    {
        if (value <= 0)
        {
            Shake(12f, .2f);
        }
    }

    public void Shake(float amplitude, float duration)
    {
        _amplitude = amplitude;
        _isShaking = true;
        // Drops a pending StopShaking, so a second hit restarts the 0.2 s window instead of ending
        // the shake early.
        CancelInvoke();
        Invoke("StopShaking", duration);
    }

    public void StopShaking()
    {
        _isShaking = false;
    }
}
