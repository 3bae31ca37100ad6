/*
 * Shows an enemy's remaining health fraction as a sprite scaled along x and tinted from green
 * toward red. Each TookDamage call fades the bar in through the Animator. The starting colour is
 * captured in Start and restored on every re-enable.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour
{
    public GameObject HealthBar;
    private SpriteRenderer _healthBarSprite;
    private Color _initColor;
    private Animator _ani;
    private float _previousValue = 1;
    private float _currentValue = 1;

    void OnEnable()
    {
        _previousValue = 1;
        // Skipped on the first enable, since OnEnable runs before Start has found the sprite.
        if (_healthBarSprite)
        {
            _healthBarSprite.color = _initColor;
        }
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        _ani = GetComponent<Animator>();
        _healthBarSprite = HealthBar.GetComponent<SpriteRenderer>();
        _initColor = _healthBarSprite.color;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TookDamage(float value)
    {
        // At value 1 the colour is (0, 0.8, 0); at 0.5 it is (0.5, 0.4, 0).
        _healthBarSprite.color = new Color(1-value, value*0.8f, 0);
        _previousValue = _currentValue;
        _currentValue = value;
        ShowHealthBar();
        // Negative fractions collapse the bar to zero width instead of mirroring it.
        HealthBar.transform.localScale = (value < 0) ? new Vector3(0, 1, 1) : new Vector3((value), 1, 1);
    }

    private void ShowHealthBar()
    {
        _ani.Play("FadeIn");
    }

    private void HideHealthBar()
    {
        _ani.Play("FadeOut");
    }
}
