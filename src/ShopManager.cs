/*
 * Builds and runs the horizontally scrolling shop. Awake loads the sprite atlas and counts visits.
 * Start may show the rate prompt, loads the card prefab, starts a once-per-second midnight
 * countdown, then fills the card list and lays it out on the scrolling container. RefreshItemList
 * tears the cards down and repeats the same build. Update handles the back button and the animated
 * jump to the coin packs that GoToCoinsInShop sets up.
 */
#region

using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

#endregion

public class ShopManager : MonoBehaviour
{
	private UnityEngine.RectTransform _scrollPanel;
	private float _scrollPanelWidth;
	private float _scrollPanelHeight = 380;

	private GameObject _baseItem;

	public float InitPoz = 20;
	/// <summary>
	/// The default is replaced in Start by the prefab's own width plus a 50 unit margin, e.g. a 220
	/// wide card gives 270.
	/// </summary>
	private float _shopItemWidth = 270;
	public float Spacing = 100;

	private Text _coinsText;
	private Text _savesText;
	private Text _energyText;

    [HideInInspector]
    public Sprite[] ShopItemSprites;

    [HideInInspector]
    public string[] ShopItemNames;

	/// <summary>
	/// Awake sets this true before Start builds the list, so the video ad card leads the shop
	/// unless it is cleared in between.
	/// </summary>
	[HideInInspector]
	public bool WatchVideoAd;

    public Text GiftTimerText;

    ShopItemFactory _itemFactory;

	public GameObject VideoAdRewardFeedback;

    cVector<GameObject> _shopItemList = new cVector<GameObject>();

	string actualPrice = string.Empty;

    /// <summary>
    /// Pairing this with the unsubscribe in OnDisable keeps the static event from calling into a
    /// disabled or destroyed shop.
    /// </summary>
    void OnEnable()
    {
	    MyAdMobManager.OnHideAd += HideAd;
    }

    void OnDisable()
    {
		MyAdMobManager.OnHideAd -= HideAd;
    }

    /// <summary>
    /// Runs when the ad manager raises OnHideAd. It shows the reward feedback and restarts its
    /// animation from the first frame, so a second reward replays it.
    /// </summary>
    public void HideAd()
    {
		VideoAdRewardFeedback.SetActive(true);
		VideoAdRewardFeedback.GetComponent<Animator>().Play("RewardFeedback",-1,0);
		SoundManager.PlaySoundFx("Coin_Sound");
    }

    void Awake()
    {
		VideoAdRewardFeedback.SetActive(false);
        ShopItemSprites = Resources.LoadAll<Sprite>("ShopAtlas");
        ShopItemNames = new string[ShopItemSprites.Length];
        for (int i = 0; i < ShopItemNames.Length; i++)
            ShopItemNames[i] = ShopItemSprites[i].name;
        // A missing key reads as 0, so the first visit stores 1.
        PlayerPrefs.SetInt("nr_of_shop_entry", 1 + PlayerPrefs.GetInt("nr_of_shop_entry", 0));
		WatchVideoAd = true;
	}

	void Start ()
	{
        // The level-10 flag is checked before the level-20 flag, so at most one of them fires per
        // visit, and whichever fires is cleared. Otherwise the counter rises and every 15th such
        // visit shows the prompt and resets the counter to 0.
        if (PlayerPrefs.GetInt("unlocked_level_10", 0) == 1)
        {
            CustomUnitySingletonPersistent<RateThisApp>.Instance.rateThisApp();
            PlayerPrefs.SetInt("unlocked_level_10", 0);
        }
        else
        if (PlayerPrefs.GetInt("unlocked_level_20", 0) == 1)
        {
            CustomUnitySingletonPersistent<RateThisApp>.Instance.rateThisApp();
            PlayerPrefs.SetInt("unlocked_level_20", 0);
        }
        else
        {
            PlayerPrefs.SetInt("nr_of_levels", PlayerPrefs.GetInt("nr_of_levels", 0) + 1);
            if (PlayerPrefs.GetInt("nr_of_levels", 0) % 15 == 0)
            {
                CustomUnitySingletonPersistent<RateThisApp>.Instance.rateThisApp();
                PlayerPrefs.SetInt("nr_of_levels", 0);
            }
        }
		

		_itemFactory = new ShopItemFactory();
		_baseItem = (GameObject)Resources.Load("ShopItem2",typeof(GameObject));
		_shopItemWidth = _baseItem.GetComponent<RectTransform>().sizeDelta.x+ 50;

		_scrollPanel = GameObject.Find ("ScrollingContainer").GetComponent<RectTransform>();
        InvokeRepeating("ComputeTimeDifference", 0, 1);
        UpdateUI();
        AddItemsToList();
        AddItemsToStage();
	}

	public void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            HideAd();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Homescreen();
        }
		
	
		// timer grows each frame and is used as the Lerp fraction, so each frame closes a larger
		// share of the remaining gap, and at 1 the panel lands on the target. Within 5 units it
		// snaps into place and stops.
		if (_lerpPosition)
		{
			timer += Time.deltaTime;
			_scrollPanel.GetComponent<RectTransform>().anchoredPosition  = new Vector2(Mathf.Lerp(_scrollPanel.GetComponent<RectTransform>().anchoredPosition.x,targetNumber,timer), _scrollPanel.GetComponent<RectTransform>().anchoredPosition.y);
			if(Math.Abs(_scrollPanel.GetComponent<RectTransform>().anchoredPosition.x - targetNumber) < 5)
			{
				_scrollPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(targetNumber,_scrollPanel.GetComponent<RectTransform>().anchoredPosition.y);
				timer = 0;
				_lerpPosition =false;
			}
		}
    }

    float timer;
    bool _lerpPosition;
    float targetNumber;

    /// <summary>
    /// The target is the negative of container width minus screen width minus a margin: 450 on
    /// screens wider than 1.4:1, otherwise 250. For example, width 3000 on 1920x1080 (ratio 1.78)
    /// gives -(3000 - 1920 - 450) = -630.
    /// </summary>
    public void GoToCoinsInShop()
    {
        SoundManager.PlaySoundFx("General_Select");
        _lerpPosition = true;
        if ((float)Screen.width / (float)Screen.height > 1.4f)
        {
            targetNumber = _scrollPanel.GetComponent<RectTransform>().sizeDelta.x - Screen.width - 450;
            targetNumber *= -1;
        }
        else
        {
            targetNumber = _scrollPanel.GetComponent<RectTransform>().sizeDelta.x - Screen.width - 250;
            targetNumber *= -1;
        }
		MyAnalytics.CustomTrack("Shop","ButtonClicked_TopLeftCoins", 1);
    }

    /// <summary>
    /// Shows the time left until the next local midnight as hh:mm:ss, with each part padded to two
    /// digits. At 22:15:30 it shows 01:44:30.
    /// </summary>
    void ComputeTimeDifference()
    {
        DateTime dtCurrDate = DateTime.Now;
        DateTime dtTomorrowDate = dtCurrDate.AddDays(1);
        DateTime dtComingTime = new DateTime(dtTomorrowDate.Year, dtTomorrowDate.Month, dtTomorrowDate.Day,0,0,0);

        TimeSpan dtDifference = dtComingTime.Subtract(dtCurrDate);
        string hours = dtDifference.Hours >= 10 ? dtDifference.Hours.ToString() : "0" + dtDifference.Hours;
        string minutes = dtDifference.Minutes >= 10 ? dtDifference.Minutes.ToString() : "0" + dtDifference.Minutes;
        string seconds = dtDifference.Seconds >= 10 ? dtDifference.Seconds.ToString() : "0" + dtDifference.Seconds;
        GiftTimerText.text = hours + ":" + minutes + ":" + seconds;
    }
	#region ShopItem
	

	/// <summary>
	/// Fixes the card order: the optional video ad, weapons 0 to 3, then weapons 6, 5 and 4 in
	/// descending order, then the power-ups and character cards, then the coin packs. Weapons must
	/// hold at least seven entries.
	/// </summary>
	void AddItemsToList()
	{
		if (WatchVideoAd)
		{
			var item0 = Instantiate(_baseItem);
			var item = _itemFactory.CreateVideoAd(item0,"DEALS");
			_shopItemList.push_back(item);

		}

		for (int i = 0; i < 4; i++)
		{
			var item0 = Instantiate(_baseItem);
			string weaponName = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].WeaponName;
			bool locked = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].Locked;
			int currentLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].CurrentWeaponlevel;
			float price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].ActualPrice;

			var item = _itemFactory.CreateWeapon(item0, i, weaponName, locked ,currentLevel, price);
			_shopItemList.push_back(item);

		}
		for (int i = 6; i > 3; i--)
		{
			var item0 = Instantiate(_baseItem);
			string weaponName = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].WeaponName;
			bool locked = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].Locked;
			int currentLevel =  CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].CurrentWeaponlevel;
			float price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[i].ActualPrice;
			var item = _itemFactory.CreateWeapon(item0, i, weaponName,locked,currentLevel,price);
			_shopItemList.push_back(item);

		}
			
		AddCharacterAndPowerups();

        // The price shown comes from the store when it knows the product, otherwise from the
        // stored price plus a euro sign. On Android, items 2 and 4 look up store products 6 and 7.
        // On any platform other than Android and the Windows editor, no lookup is made, so the
        // stored price is shown.
        for (int i = 0; i < PersistentObject._shopItemCount; i++)
        {
            var item0 = Instantiate(_baseItem);
            int itemId = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[i].ID;
            string itemName = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[i].ItemName;
            string itemAmount = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[i].StringAmount;
            float price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[i].Price;

			PurchasableItem itemToBuy = null;


			if(Application.platform == RuntimePlatform.WindowsEditor)
			{
				itemToBuy = Unibiller.GetPurchasableItemById(CustomUnitySingletonPersistent<StoreManager>.Instance.CoinPacksName + itemId);
			}
			if(Application.platform == RuntimePlatform.Android)
			{
				if (itemId == 2)
				{
					itemToBuy = Unibiller.GetPurchasableItemById(CustomUnitySingletonPersistent<StoreManager>.Instance.CoinPacksName + 6);
				}
				else if (itemId == 4)
				{
					itemToBuy = Unibiller.GetPurchasableItemById(CustomUnitySingletonPersistent<StoreManager>.Instance.CoinPacksName + 7);
				}
				else
				{
					itemToBuy = Unibiller.GetPurchasableItemById(CustomUnitySingletonPersistent<StoreManager>.Instance.CoinPacksName + itemId);
				}
			}


			actualPrice = string.Empty;
			
			if (itemToBuy !=null)
			{
				actualPrice = itemToBuy.localizedPriceString;
			}
			
			if (String.IsNullOrEmpty(actualPrice))
			{
				actualPrice = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[i].Price + " €";
			}
            GameObject item = _itemFactory.CreateCoinPack(item0, itemId, itemName, itemAmount, actualPrice);
            // The fifth coin pack is listed only when Factor is 1; otherwise its card is destroyed.
            if (i == 4)
            {
                if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Factor == 1)
                {
                   _shopItemList.push_back(item);
                }
                else
                {
                    Destroy(item);
                }
            }
            else
            {
                _shopItemList.push_back(item);
            }
        }
    }

    #region Add Boosters / Extras

    /// <summary>
    /// Builds two upgrade cards with the weapon factory. The ids -1 (power-ups) and -2 (character)
    /// cannot clash with weapon indices 0 to 6.
    /// </summary>
    void AddCharacterAndPowerups()
    {
        var item0 = Instantiate(_baseItem);
        string itemName = "POWER-UPS";
        bool locked = false;
        int currentLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel;
        float price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.ActualPrice;
        int weaponId = -1;
        var item = _itemFactory.CreateWeapon(item0, weaponId, itemName, locked, currentLevel, price);
        _shopItemList.push_back(item);

        item0 = Instantiate(_baseItem);
        itemName = "CHARACTER";
        locked = false;
        currentLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel;
        price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.ActualPrice;
        weaponId = -2;
        item = _itemFactory.CreateWeapon(item0, weaponId, itemName, locked, currentLevel, price);
        _shopItemList.push_back(item);
    }

    #endregion

    /// <summary>
    /// Card i sits at InitPoz + i * (card width + Spacing), and the container grows to end after
    /// it. With InitPoz 20, width 270 and Spacing 100, card 2 is at 760 and three cards make the
    /// container 1130 wide.
    /// </summary>
    void AddItemsToStage()
	{
		for (int i = 0; i < _shopItemList.size; i++)
		{
			GameObject go = _shopItemList[i];
			go.GetComponent<RectTransform>().SetParent(_scrollPanel,false);
			go.GetComponent<RectTransform>().localPosition = new  Vector3(InitPoz + i * (_shopItemWidth + Spacing),0f,0f);
			
			_scrollPanel.sizeDelta = new Vector2(InitPoz+ (i +1) *(_shopItemWidth+ Spacing) ,_scrollPanelHeight);
		}

	}
	#endregion

	public void RefreshItemList()
	{
				
		_shopItemList.clear();
		
		// Destroy takes effect at the end of the frame, so childCount does not shrink during the
		// loop and every old card is visited.
		for (int i = 0; i < _scrollPanel.childCount;i++)
		{
			Destroy(_scrollPanel.GetChild(i).gameObject);
		}
		_scrollPanel.sizeDelta = new Vector2(_scrollPanelWidth,_scrollPanelHeight);
        UpdateUI();
        AddItemsToList();
		AddItemsToStage();
	}

    /// <summary>
    /// ConsumeEnergy receives the scene choice as a callback. The integer division is 0 for levels
    /// in the first pack, which loads MainGame, and every later pack loads MainGameDino. With a
    /// pack size of 20, level 5 goes to MainGame and level 25 to MainGameDino.
    /// </summary>
    public void PlayGame()
    {
        SoundManager.PlaySoundFx("General_Select");

		CustomUnitySingletonPersistent<EnergyManager>.Instance.ConsumeEnergy(EnergyManager.NormalEnergyCost, () =>
        {
			if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel / PersistentObject._levelPackSize == 0)
			{
				TransitionManager.LoadLevel("MainGame");
				return;
			}
			TransitionManager.LoadLevel("MainGameDino");
        });

    }
	
	

    public void Homescreen() {
        SoundManager.PlaySoundFx("General_Select");
        TransitionManager.LoadLevel("LevelsScene_v2");        
    }

    /// <summary>
    /// Finds the labels by name on each call and shows Coins and Health from the stored data.
    /// </summary>
    public void UpdateUI()
    {
        _coinsText = GameObject.Find("CoinsText").GetComponent<Text>();
        _coinsText.text = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins.ToString();
        _savesText = GameObject.Find("SavesText").GetComponent<Text>();
        _savesText.text = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Health.ToString();
    }
}
