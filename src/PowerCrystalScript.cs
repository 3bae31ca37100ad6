using UnityEngine;

/// <summary>
/// Power crystal that tosses pooled power-ups and arms the superweapon once it is unlocked and
/// CanUseSuperweapon is set.
/// </summary>
public class PowerCrystalScript : MonoBehaviour
{
  #region Properties

  public ObjectPooler PowerUpPool;
  public TutorialSteroids TutorialSteroidsPowerUp;

  public GameObject NukeEffect;

  private bool _isNukeReady;
  private float _nukeTimer;

  private bool _isNukeTutorial;
  private bool _isUnlockedArmaggeddon;

  private Animator _ani;
  private MainGameGUIManager _manager;

  public bool IsNukeEnabled = true;
  /// <summary>
  /// Seconds; HandleNuke and PressNuke never read it.
  /// </summary>
  private float _nukeCD = 20;

  #endregion

  #region Events

  public static event EventHub.SimpleTransmitter OnSuperWeapon;
  public static event EventHub.SimpleTransmitter OnSpawnTutorialNuke;

  #endregion

  #region Monobehavior functions

  void Start ()
  {
    _ani = GetComponent<Animator>();
    NukeEffect.SetActive(false);
    _nukeTimer = 0;
    _isNukeReady = false;
  }

  void Update ()
  {
    HandleNuke();

#if UNITY_EDITOR
    if (Input.GetKeyDown(KeyCode.Q)) {
        CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CanUseSuperweapon = true;
    }
#endif
  }

  #endregion

  #region Superweapon readiness

  /// <summary>
  /// Runs every frame. Once ready it returns early, so NukeEffect is activated once per charge
  /// until PressNuke clears _isNukeReady.
  /// </summary>
  private void HandleNuke () {
    if (!_isUnlockedArmaggeddon) return;
    if (!IsNukeEnabled) return;

    if (_isNukeReady)
      return;

    if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CanUseSuperweapon){
      _isNukeReady = true;
      NukeEffect.SetActive(true);
    }
    return;
  }

  #endregion
  #region TouchControls

  /// <summary>
  /// A tutorial press takes priority and bypasses the unlock, enabled and ready checks. It is
  /// one-shot because the flag is cleared before returning.
  /// </summary>
  void OnMouseDown ()
  {
    // tutorial nukeeeeeee
    if (_isNukeTutorial)
    {
        _ani.Play("SWTUT3");
      if (OnSuperWeapon != null)
      {
        OnSuperWeapon();
      }
      NukeEffect.SetActive(false);
      if (OnSpawnTutorialNuke != null)
      {
        OnSpawnTutorialNuke();
      }
      _isNukeTutorial = false;

      return;
    }

    PressNuke();
  }

  /// <summary>
  /// Checks run in order: locked stays silent, disabled shows access denied, and not ready shows
  /// the try-tomorrow animation.
  /// </summary>
  private void PressNuke () {
    if (!_isUnlockedArmaggeddon) return;
    if (!IsNukeEnabled) {SHowNukeUnavailable(); return;}

    if (!_isNukeReady)
    {
      ShowItsnotready();
      return;
    }

    // The stored flag is cleared along with the local one, so HandleNuke will not re-arm until
    // CanUseSuperweapon is set true again.
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CanUseSuperweapon = false;
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.NextSuperweaponUse = System.DateTime.Now;
    if (OnSuperWeapon != null)
    {
        OnSuperWeapon();
    }
    NukeEffect.SetActive(false);
    _isNukeReady = false;
  }

  #endregion

  #region Item clicks

  private void ShowItsnotready ()
  {
    _ani.Play("CrystalTryTomorrow");
  }

  private void SHowNukeUnavailable () {
    _ani.Play("CrystalAccessDenied");
  }

  #endregion

  #region subs

  /// <summary>
  /// Unlock and tutorial state are rebuilt from PlayerPrefs on every enable. Levels 24 and 49 turn
  /// the nuke off, and nothing in this class turns it back on.
  /// </summary>
  void OnEnable ()
  {
    _manager = FindObjectOfType<MainGameGUIManager>();
    _isNukeTutorial = false;
    _isUnlockedArmaggeddon = false;

    if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel == 24 ||
    CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel == 49) {
      IsNukeEnabled = false;
    }

    if (PlayerPrefs.GetInt("amgdn_tutorial_done") == 1) {
      _isUnlockedArmaggeddon = true;
    }

    // Event subscriptions are paired with the removals in OnDisable so a disabled crystal does not
    // react to God events.
    God.OnSpawnSteroidPwrUp        += SpawnTutorialSteroids;
    God.OnUnlockTutorialSuperWeapon  += UnlockTutorialWeapon;

  }

  void OnDisable ()
  {
    God.OnSpawnSteroidPwrUp        -= SpawnTutorialSteroids;
    God.OnUnlockTutorialSuperWeapon  -= UnlockTutorialWeapon;
  }

  /// <summary>
  /// Arms the tutorial path only. The next press goes through the tutorial branch of OnMouseDown.
  /// </summary>
  void UnlockTutorialWeapon ()
  {
    _ani.Play("SWTUT");
    print("unlockedTutorial: " + _isNukeTutorial);
    _isNukeTutorial = true;
    NukeEffect.SetActive(true);
  }

  #endregion

  #region generate power up

  public void SpawnTutorialSteroids ()
  {
    CrystalWobble();

    TutorialSteroids powerUp = Instantiate(TutorialSteroidsPowerUp, transform.position, Quaternion.identity) as TutorialSteroids;
    // Normalized (0.5, 1) is about (0.447, 0.894), a fixed up-and-right throw.
    Vector2 throwDir = new Vector2(0.5f, 1f);
    throwDir.Normalize();
    // The int overload excludes the max, so the force is 1500 to 1799.
    int force = Random.Range(1500, 1800);
    throwDir *= force;
    if (powerUp != null)
    {
      powerUp.GetComponent<Rigidbody2D>().AddForce(throwDir);
    }
  }

  /// <summary>
  /// Types 5 and any unknown value both give a nickle. The switch always overwrites the initial
  /// health type.
  /// </summary>
  public void SpawnPowerUp (int type /* Type of power up  */)
  {
    CrystalWobble();

    System.Type powerUpType = typeof(PowerUpHealth);
    switch (type)
    {
      case 0:
        powerUpType = typeof(PowerUpBomb);
        break;
      case 1:
        powerUpType = typeof(PowerUpHealth);
        break;
      case 2:
        powerUpType = typeof(PowerUpSteroids);
        break;
      case 3:
        powerUpType = typeof(PowerUpMines);
        break;
      case 4:
        powerUpType = typeof(PowerUpCoins);
        break;
      case 5:
        powerUpType = typeof(PowerUpNickle);
        break;
      default:
        powerUpType = typeof(PowerUpNickle);
        break;
    }
    // The pooled object is placed before SetActive, so it does not appear for a frame at its old
    // position.
    GameObject powerUp = PowerUpPool.GetPooledObject(powerUpType);
    powerUp.transform.position = transform.position;
    powerUp.SetActive(true);
    Vector2 throwDir = new Vector2(0.5f, 1f);
    throwDir.Normalize();
    int force = Random.Range(1500, 1800);
    throwDir *= force;
    powerUp.GetComponent<Rigidbody2D>().AddForce(throwDir);
  }

  public void CrystalWobble ()
  {
    _ani.Play("CrystalWobble");
  }

  #endregion
}
