/*
 * Makes a pickup that drifts and bobs under physics until the player handles it with the mouse.
 * Enabling resets the float state, reads the current powerup level and makes the Rigidbody2D
 * dynamic. Pressing stops floating and makes the body kinematic, dragging moves it to the cursor,
 * and releasing raises the collect event, plays a sound and deactivates the object. All three
 * mouse handlers do nothing while the GUI manager reports a pause.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour
{
    private const float AmplitudeDamp = 0.035f;
    private const float FloatSpeed = 2f;
    private const float FloatDelay = 0.3f;
    internal int Idx;
    protected int Level;
    internal ObjectPooler ObjectPoolExplosions;
    Vector2 _floatForce;
    private float _yFloat;
    private float _floatPhase;
    private float _floatDelayCounter;
    private bool _isFloating;
    private MainGameGUIManager _manager;

    public static event PowerUpCollect OnCollectPowerUp;

    public static event EventHub.SimpleTransmitter OnClickedPowerUp;

    public delegate void PowerUpCollect(PowerUpScript p, Vector3 position);

    protected virtual void OnEnable()
    {
        // The x force of 8 is kept by every float step, so the pickup also pushes sideways; only y
        // is recomputed.
        _floatForce = new Vector2(8f, 0f);
        _yFloat = 0f;
        _floatPhase = 0f;
        _floatDelayCounter = 0f;
        Level = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel;
        _isFloating = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        _manager = FindObjectOfType<MainGameGUIManager>();
    }

    protected virtual void OnDisable() { }

    void Start() { }

    void Update() { }

    void FixedUpdate()
    {
        if (!_isFloating)
            return;
        _floatDelayCounter += Time.deltaTime;
        // Floating starts once 0.3 s has built up, about the 15th step at a 0.02 s fixed timestep.
        if (_floatDelayCounter < FloatDelay)
        {
            return;
        }
        Float();
    }

    protected virtual void OnMouseDown()
    {
        if (_manager.IsPaused)
        {
            return;
        }
        PowerUpClicked();
    }

    protected virtual void PowerUpClicked()
    {
        _isFloating = false;
        GetComponent<Rigidbody2D>().isKinematic = true;

        if(OnClickedPowerUp != null)
        {
            OnClickedPowerUp();
        }
    }

    protected virtual void OnMouseDrag()
    {
        if(_manager.IsPaused)
        {
            return;
        }
        PowerUpDrag();
    }

    protected virtual void PowerUpDrag()
    {
        // The mouse position has z 0, so the converted point lies at the camera's depth; the added
        // 10 moves it along z.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0f, 0f, 10f);
        if (OnClickedPowerUp != null)
        {
            OnClickedPowerUp();
        }
    }

    protected virtual void OnMouseUp()
    {
        if (_manager.IsPaused)
        {
            return;
        }
        PowerUpClickedUp();
    }

    protected virtual void PowerUpClickedUp()
    {
        // Subscribers get the position before the object is deactivated.
        if (OnCollectPowerUp != null)
        {
            OnCollectPowerUp(this, transform.position);
        }
        ActivatePowerUp();
    }

    public virtual void ActivatePowerUp()
    {
        SoundManager.PlaySoundFx("Bubble_Pop");
        Dispose();
    }

    public virtual void Dispose()
    {
        gameObject.SetActive(false);
    }

    protected void Float()
    {
        _floatPhase -= FloatSpeed * Time.deltaTime;
        // The phase falls 2 per second, so the sine repeats about every 6.28 s and the y force
        // swings between about -28.6 and 28.6.
        _yFloat = Mathf.Sin(_floatPhase / 2);
        _floatForce = new Vector2(_floatForce.x, _yFloat / AmplitudeDamp);
        GetComponent<Rigidbody2D>().AddForce(_floatForce);
    }
}
