/*
 * Shows the player's weapons at the start of a level, and swaps the current-weapon image when the
 * weapon changes. Start schedules the opening presentation. That presentation pauses the game,
 * fills the images from sprites loaded out of the ShopAtlas resource folder, and later resumes
 * play and raises OnInitWeaponAnimEnd. All delayed steps share one timer in Update, which calls
 * functionToCall once _count reaches _delay. Each scheduled step clears functionToCall first, so
 * later frames, where both values are zero, call an empty delegate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CurrentWeaponScript : MonoBehaviour
{
    public AnimationClip PresentWeaponsAnimationClip;
    public Animator InitPresentWeaponAnimator;
    //*****************************************
    public Animator CurrentWeaponAnimator;
    public AnimationClip CurrentWeaponAnimationClip;

    public Image Weapon_1;
    public Image Weapon_2;
    public Image Weapon_3;
    public Image ThisWeapon;

    public GameObject CurrentLevelText;
    private MainGameGUIManager _mainScript;

    public AnimationClip TransitionClip;
    public Animator TransitionAnimator;

    public Sprite[] LevelNumbersSprites;

    private Sprite[] _itemSprites;
    /// <summary>
    /// Kept parallel to _itemSprites: _itemNames[i] is the name of _itemSprites[i], so a name
    /// lookup gives the sprite index.
    /// </summary>
    private string[] _itemNames;

    public delegate void SimpleDelegate();
    SimpleDelegate functionToCall;

    private float _count;
    private float _delay;

    int _weaponIndex;

    public static event EventHub.SimpleTransmitter OnInitWeaponAnimEnd;
    
    void Start()
    {
        _mainScript = gameObject.GetComponent<MainGameGUIManager>();
        // Starts the presentation after the transition clip plus 0.6 seconds; a 1.0 s clip starts
        // it at 1.6 s.
        CallFunctionWithDelay(PlayPresentWeaponAnimation, TransitionClip.length + .6f);
        _itemSprites = Resources.LoadAll<Sprite>("ShopAtlas");
        _itemNames = new string[_itemSprites.Length];

        for(int i = 0; i < _itemNames.Length; i++)
        {
            _itemNames[i] = _itemSprites[i].name;
        }
    }

    void OnEnable()
    {
        EventHub.OnChangeWeaponTo += ChangeWeapon;
    }

    void OnDisable()
    {
        EventHub.OnChangeWeaponTo -= ChangeWeapon;
    }

    void Update()
    {
        if (_count < _delay)
        {
            // Counts unscaled time while Time.timeScale is 0, as during the presentation, so the
            // ResumeGame delay still runs out while the game is paused.
            if (Time.timeScale == 0)
            {
                _count += Time.unscaledDeltaTime;
            }
            else
            {
                _count += Time.deltaTime;
            }

        }
        else
        {
            // Once the delay passes, both values reset to 0, and this branch then runs every
            // frame, so functionToCall must never be null.
            _count = _delay = 0;
            functionToCall();
        }
    }

    /// <summary>
    /// Triggered through EventHub.OnChangeWeaponTo, and idx indexes _mainScript.WeaponList.
    /// ImageState 1 is set first, and the image is replaced only after the clip's length has
    /// passed.
    /// </summary>
    void ChangeWeapon(int idx)
    {
        _weaponIndex = idx;
        MyTools.ChangeState(CurrentWeaponAnimator, "ImageState", 1);
        CallFunctionWithDelay(ChangeImageAndBringBackToScene, CurrentWeaponAnimationClip.length);
    }

    void ChangeImageAndBringBackToScene()
    {
        functionToCall = () => { };
        // Builds the sprite name from the weapon's WeaponIdx and its stored CurrentWeaponlevel, so
        // WeaponIdx 2 at level 3 gives "Weapon_2_3". A name not in _itemNames makes IndexOf return
        // -1, and the array access then throws.
        string _curWeaponName = "Weapon_" + _mainScript.WeaponList[_weaponIndex].WeaponProps.WeaponIdx + "_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_mainScript.WeaponList[_weaponIndex].WeaponProps.WeaponIdx].CurrentWeaponlevel;
        ThisWeapon.sprite = _itemSprites[Array.IndexOf(_itemNames, _curWeaponName)];
        MyTools.ChangeState(CurrentWeaponAnimator, "ImageState", 2);
    }


    void PlayPresentWeaponAnimation()
    {
        // Cleared before ResumeGame is appended, because CallFunctionWithDelay adds to
        // functionToCall instead of replacing it. In the other order ResumeGame would be dropped.
        functionToCall = () => { };
        LoadGraphics();
        // ResumeGame fires 0.3 s before the presentation clip ends.
        CallFunctionWithDelay(ResumeGame, PresentWeaponsAnimationClip.length - .3f);
        Time.timeScale = 0;
        _mainScript.IsPaused = true;
        MyTools.FindChildObject(CurrentLevelText, "Level_Number").GetComponent<Image>().sprite = LevelNumbersSprites[CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel];
        MyTools.ChangeState(InitPresentWeaponAnimator, "CurrentState", 1);
    }

    void LoadGraphics()
    {
        // ThisWeapon and Weapon_1 both show WeaponList[0], and WeaponList needs at least three
        // entries.
        string _curWeaponName = "Weapon_" + _mainScript.WeaponList[0].WeaponProps.WeaponIdx + "_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_mainScript.WeaponList[0].WeaponProps.WeaponIdx].CurrentWeaponlevel;
        string _weapon1Name = "Weapon_" + _mainScript.WeaponList[0].WeaponProps.WeaponIdx + "_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_mainScript.WeaponList[0].WeaponProps.WeaponIdx].CurrentWeaponlevel;
        string _weapon2Name = "Weapon_" + _mainScript.WeaponList[1].WeaponProps.WeaponIdx + "_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_mainScript.WeaponList[1].WeaponProps.WeaponIdx].CurrentWeaponlevel;
        string _weapon3Name = "Weapon_" + _mainScript.WeaponList[2].WeaponProps.WeaponIdx + "_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_mainScript.WeaponList[2].WeaponProps.WeaponIdx].CurrentWeaponlevel;

        ThisWeapon.sprite = _itemSprites[Array.IndexOf(_itemNames, _curWeaponName)];
        Weapon_1.sprite = _itemSprites[Array.IndexOf(_itemNames, _weapon1Name)];
        Weapon_2.sprite = _itemSprites[Array.IndexOf(_itemNames, _weapon2Name)];
        Weapon_3.sprite = _itemSprites[Array.IndexOf(_itemNames, _weapon3Name)];
    }


    void ResumeGame()
    {
        functionToCall = () => { };
        if (OnInitWeaponAnimEnd != null) OnInitWeaponAnimEnd();
        MyTools.ChangeState(CurrentWeaponAnimator, "ObjectState", 1);
        Time.timeScale = 1;
        _mainScript.IsPaused = false;
        // Invoke follows scaled time, which is back to 1 here, so the presentation object is
        // hidden two game seconds later.
        Invoke("DisableWeapons", 2f);
    }

    void DisableWeapons()
    {
        InitPresentWeaponAnimator.gameObject.SetActive(false);
    }

    void CallFunctionWithDelay(SimpleDelegate function, float delay)
    {
        // Appends instead of replacing and overwrites _delay, so the one shared countdown runs
        // every delegate still attached when it expires.
        functionToCall += function;
        _delay = delay;
    }
}
