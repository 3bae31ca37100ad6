/*
 * Runs the save-me offer after Joe dies (EventHub.OnJoeDeath or the S key): a panel is created
 * and, after a 0.75 s delay, its timer bar drains from 1 to 0 over 4.5 s, reporting progress
 * through OnSaveMeTimerUpdate. If the bar runs out, the panel closes and OnSaveTimerOver is
 * raised. If the player spends a save, buys five saves with coins or earns five by a rewarded ad,
 * OnJoeGetsSaved is raised instead. The timer fields are shared by Update, JoeDied and
 * ActuallyDestroy, which resets them 2 s after any close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;

public class SaveCavemanScript : MonoBehaviour
{

    #region Events
    /// <summary>
    /// Raised when the countdown runs out, when a still-running panel closes without a save, or
    /// through StopTimer.
    /// </summary>
    public static event EventHub.SimpleTransmitter OnSaveTimerOver;
    public static event EventHub.SimpleTransmitter OnJoeGetsSaved;
    /// <summary>
    /// Carries the countdown progress, rising from 0 to 1 as the bar drains.
    /// </summary>
    public static event EventHub.SimpleFloatTransmitter OnSaveMeTimerUpdate;
    #endregion

    #region Constants
    /// <summary>
    /// Coins charged for one purchase of five saves.
    /// </summary>
    public const int CoinCostForSaves = 40000;
    #endregion
    //==========================================================
    #region Variables
    private int _currentSaveCost = 1;

    private Text _buyButtonPrice;
    private Text _currentSaveCostText;
    private Text _currentHp;

    public CharacterControl CharacterScript;
    public GameObject SaveMePrefab;

    [HideInInspector]
    public bool SaveMePanelHidden = true;

    private GameObject _saveMeButton;
    private GameObject _buyButton;
    private GameObject _saveJoeButton;
    private GameObject _watchAdButton;
    private GameObject _buyLivesButton;
    
    private bool _isPausedTimer;
    private bool _lerpTimer;
    float _delayCounter;
    float _delay;

    float timer = 0f;
    float _currentValue = 1, _targetValue;

    /// <summary>
    /// Set once a save is under way; it freezes the countdown and keeps ActuallyDestroy from
    /// raising OnSaveTimerOver.
    /// </summary>
    private bool _saveActivated;
    #endregion
    //==========================================================

    GameObject _saveMePanel;

    void Start()
    {
       
    }
    void OnEnable()
    {
        EventHub.OnJoeDeath += JoeDied;
    }
    void OnDisable()
    {
        EventHub.OnJoeDeath -= JoeDied;
    }
    void OnDestroy()
    {
        // Handlers left by an ad that ended without its reward or click go with this script.
        MyAdMobManager.OnCollectReward -= GiveReward;
        MyAdMobManager.OnShowAd -= ShowingAd;
        MyAdMobManager.OnClickAd -= ClickedAd;
    }

    void Update()
    {
        if (_lerpTimer)
        {
            // Until _delay has passed nothing else runs; _delay is then zeroed so later frames go
            // straight to the countdown.
            if (_delayCounter < _delay)
                _delayCounter += Time.deltaTime;
            else
            {
                _delayCounter = 0;
                _delay = 0;

                // Once a save starts, the bar stops draining at its current value.
                if (!_saveActivated)
                {
                    if(!_isPausedTimer)
                    {
                        timer += Time.deltaTime;
                        // _currentValue falls linearly, so it is 0.5 at 2.25 s.
                        _currentValue = Mathf.Lerp(1f, 0f, timer / 4.5f);
                    }
                    
                    if (OnSaveMeTimerUpdate != null)
                    {
                        OnSaveMeTimerUpdate(1 - _currentValue);
                    }
                    

                    MyTools.FindChildObject(_saveMePanel, "Timer_bar").GetComponent<Image>().fillAmount = _currentValue;

                    // The countdown ends within 0.05 of 0, that is once timer reaches 0.95 × 4.5 =
                    // 4.275 s.
                    if (Math.Abs(_currentValue - _targetValue) <= 0.05f)
                    {
                        _currentValue = 1;
                        _targetValue = 0;
                        // Clearing _lerpTimer here means ActuallyDestroy will not raise
                        // OnSaveTimerOver a second time.
                        _lerpTimer = false;
                        timer = 0;
                        DestroyCurrentPanel();

                        // The panel lives until ActuallyDestroy 2 s later, so its button can still
                        // be disabled here.
                        MyTools.FindChildObject(_saveMePanel, "SaveMeButton").GetComponent<Button>().interactable = false;

                        if (OnSaveTimerOver != null)
                        {
                            OnSaveTimerOver();
                        }
                    }
                }
            }
        }

        // Pressing S runs the same path as a death event.
        if (Input.GetKeyDown(KeyCode.S))
        {
            JoeDied();
        }
    }

    void JoeDied()
    {

        SaveMePanelHidden = false;
        _currentValue = 1;
        _targetValue = 0;
        // The countdown waits 0.75 s before it starts draining.
        _delay = .75f;
        _lerpTimer = true;
        // Each death creates a new panel, and _saveMePanel is replaced by the new instance.
        _saveMePanel = Instantiate(SaveMePrefab);
        _saveMePanel.GetComponent<RectTransform>().SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>(), false);
        MyTools.ChangeState(_saveMePanel.GetComponent<Animator>(), "CurrentState", 1);
        gameObject.GetComponent<MainGameGUIManager>().BlackStuff.SetBool("Darkness", true);

        // Choosing the buttons needs _saveMePanel, so this has to run after the panel is created.
        ChangeMainButtonState();
    }

    public void SetSaveActivatedFalse()
    {
        _saveActivated = false;
    }

    public void SaveCaveman()
    {
        // Disabling the button stops a second press from spending another save.
        MyTools.FindChildObject(_saveMePanel, "SaveMeButton").GetComponent<Button>().interactable = false;

        _saveActivated = true;
        timer = 0;
        _currentValue = 1;
        _targetValue = 0;

        // Example: with Health 3, one save leaves 2.
        DataStorage.Instance.persistentObject.Health -= _currentSaveCost;
        print("CAVEMAN SAVED");
        if(OnJoeGetsSaved != null)
        {
            OnJoeGetsSaved();
        }
        gameObject.GetComponent<MainGameGUIManager>().BlackStuff.SetBool("Darkness", false);
        DataStorage.Instance.SaveMeUsed = true;
        DestroyCurrentPanel();
    }
    void BuySaves()
    {
        MyTools.FindChildObject(_saveMePanel, "SaveMeButton").GetComponent<Button>().interactable = false;

        if (DataStorage.Instance.persistentObject.Coins - CoinCostForSaves < 0)
        {

            if (GameObject.Find("OutOfMoney") != null)
            {
                GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().ActivatePanel(true);
            }
        }
        else
        {
            _saveActivated = true;
            DataStorage.Instance.persistentObject.Coins -= CoinCostForSaves;
            // Five saves are added and SaveCaveman then spends one, so a purchase nets +4; for
            // example, 40000 coins and Health 0 become 0 coins and Health 4.
            DataStorage.Instance.persistentObject.Health += 5;
            SaveCaveman();
        }

        DestroyCurrentPanel();
    }

    public void StopTimer()
    {
        // Only raises OnSaveTimerOver; it neither closes the panel nor touches the countdown
        // fields.
        if (OnSaveTimerOver != null)
        {
            OnSaveTimerOver();
        }
    }
    void DestroyCurrentPanel()
    {
        MyTools.ChangeState(_saveMePanel.GetComponent<Animator>(), "CurrentState", 2);
        // The panel plays its exit state (2) and is destroyed 2 s later by ActuallyDestroy.
        Invoke("ActuallyDestroy", 2f);
        SaveMePanelHidden = true;
    }
    void ActuallyDestroy()
    {
        // A panel closed with no save while its countdown still runs (too few coins to buy) ends
        // the death as the countdown would.
        if (_lerpTimer && !_saveActivated)
            StopTimer();
        Destroy(_saveMePanel);
        _saveActivated = false;
        

        // Reset so the next death starts a fresh countdown; JoeDied sets the same values again.
        _lerpTimer = false;
        _delayCounter = 0;
        _delay = 0;
        timer = 0;

        _currentValue = 1;
        _targetValue = 0;

        _saveActivated = false;
        print("DESTROYED");
    }

    void ChangeMainButtonState()
    {
        // Each death has a new panel, so the children are looked up again and listeners go onto
        // that instance only, which keeps them from piling up across deaths.
        _saveMeButton = MyTools.FindChildObject(_saveMePanel, "Save_Button");
        _buyButton = MyTools.FindChildObject(_saveMePanel, "Buy_Button");
        _watchAdButton = MyTools.FindChildObject(_saveMePanel, "SaveAdButton");
        _saveJoeButton = MyTools.FindChildObject(_saveMePanel, "SaveMeButton");
        _buyLivesButton = MyTools.FindChildObject(_saveMePanel, "SaveBuyButton");


        _buyButtonPrice = MyTools.FindChildObject(_saveMePanel, "BuyButton_Amount").GetComponent<Text>();
        _currentSaveCostText = MyTools.FindChildObject(_saveMePanel, "SaveButton_Amount").GetComponent<Text>();
        _currentHp = MyTools.FindChildObject(_saveMePanel, "CurrentSavesText").GetComponent<Text>();

        _currentHp.text = DataStorage.Instance.persistentObject.Health.ToString();
        print("Current Hp TEXT " + _currentHp.text);
        // There are three layouts. With enough Health, SaveMeButton spends a save and Buy_Button
        // is hidden. Without it, when no rewarded ad is available, SaveMeButton buys saves for
        // CoinCostForSaves and Save_Button is hidden. Otherwise SaveMeButton is hidden and the ad
        // and buy buttons are shown.
        if (_currentSaveCost <= DataStorage.Instance.persistentObject.Health)
        {
            print("Save Button");
            _currentSaveCostText.text = _currentSaveCost.ToString();
            _buyButton.SetActive(false);
            MyTools.FindChildObject(_saveMePanel, "SaveMeButton").GetComponent<Button>().onClick.AddListener(() => SaveCaveman());
        }
        else
        {
            if (!HZIncentivizedAd.isAvailable("default"))
            {
                print("BUY Button OR watch Ad button");
                _buyButtonPrice.text = CoinCostForSaves.ToString();
                _saveMeButton.SetActive(false);
                MyTools.FindChildObject(_saveMePanel, "SaveMeButton").GetComponent<Button>().onClick.AddListener(() => BuySaves());
            }
            else
            {
                _saveJoeButton.SetActive(false);
                _watchAdButton.SetActive(true);
                _watchAdButton.GetComponent<Button>().onClick.AddListener(() => WatchRewardedAd());
                _buyLivesButton.SetActive(true);
                _buyLivesButton.GetComponent<Button>().onClick.AddListener(() => BuySaves());
            }
            
        }
    }

    void WatchRewardedAd()
    {
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
            // These handlers remove themselves after firing once, and any left by an ad that ended
            // without its reward or click are removed first, so each ad view delivers at most one
            // reward and one event of each kind.
            MyAdMobManager.OnCollectReward -= GiveReward;
            MyAdMobManager.OnShowAd -= ShowingAd;
            MyAdMobManager.OnClickAd -= ClickedAd;
            MyAdMobManager.OnCollectReward += GiveReward;
            MyAdMobManager.OnShowAd += ShowingAd;
            MyAdMobManager.OnClickAd += ClickedAd;
        }
            
    }
    void GiveReward()
    {
        AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Completed", "SaveMe");
        MyAdMobManager.OnCollectReward -= GiveReward;
        _saveActivated = true;
        // As with BuySaves, five saves are added and SaveCaveman spends one, for a net +4.
        DataStorage.Instance.persistentObject.Health += 5;
        SaveCaveman();
    }
    void ShowingAd()
    {
        MyAdMobManager.OnShowAd -= ShowingAd;
        AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Display", "SaveMe");
    }
    void ClickedAd()
    {
        MyAdMobManager.OnClickAd -= ClickedAd;
        AndroidGoogleAnalytics.instance.SendEvent("RewardAd", "Clicked", "SaveMe");
    }
}
