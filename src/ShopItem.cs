/*
 * Drives one card of the shop: a weapon or upgrade, a coin pack or a rewarded video ad. Initialize
 * collects child UI references and the shared sprite table from the _ShopManager object. It then
 * names the card as type plus id, such as "Weapon_3", picks its sprites and wires the buy button
 * for its type. From then on that name is the card's key: click handlers parse the id back out of
 * it, and sprite names are built from it plus a level, as in "Weapon_3_2". A purchase spends coins
 * or starts a store purchase or an ad, after which RefreshWeaponStats and ShopManager.UpdateUI
 * redraw the display.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopItem : MonoBehaviour
{

    /// <summary>
    /// Decides the background sprite, the name prefix and which click handler Initialize attaches.
    /// </summary>
    public enum ShopItemtype
    {
        Weapon,
        CoinPack,
        VideoAD
    }

    private const string WEAPON = "Weapon";
    private const string COIN_PACK = "CoinPack";
    private const string VIDEO_AD = "VideoAd";

    /// <summary>
    /// Replaces the price on the buy button once an item cannot be upgraded further.
    /// </summary>
    private const string MAXED_OUT = "Maxed Out";

    //Vars per shopItem
    private ShopItemtype _type;
    /// <summary>
    /// Id -1 selects the power-up track and -2 the character track. Ids of zero and above index
    /// persistentObject.Weapons.
    /// </summary>
    private int _id;
    private Image _backImage;
    private Text _itemName;
    private Text _price;
    private CanvasGroup _nextUpgrade;
    private Button _buyButton;
    /// <summary>
    /// Init sets this from whether a Locked child exists, then Initialize overwrites it with its
    /// locked argument. UpdateImagesAcoordingly reads it to choose the lock sprite.
    /// </summary>
    private bool _lockedStatus = false;

    private Image _buttonCoinsImage;
    private Image _currentUpgradeImage;
    private Image _nextUpgradeImage;

    /// <summary>
    /// Parallel arrays taken from ShopManager. A sprite is found by looking up its name in
    /// _spriteNames and using that index in _sprites, so the two arrays must keep the same length
    /// and order.
    /// </summary>
    private Sprite[] _sprites;
    private string[] _spriteNames;

    private CanvasGroup _descriptionGroup;
    private Button _descriptionToggle;
    private Image _currentDescription;
    private UpgradesScript _upgrades;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Each lookup chains GetComponent onto the child it finds, so every named child must be
    /// present under this card. _upgrades starts as the short Upgrades strip, and Initialize may
    /// swap it for the long one.
    /// </summary>
    private void Init()
    {
        _backImage = MyTools.FindChildObject(this.gameObject, "BackImage").GetComponent<Image>();
        _itemName = MyTools.FindChildObject(this.gameObject, "ItemName").GetComponent<Text>();
        _price = MyTools.FindChildObject(this.gameObject, "BuyButtonText").GetComponent<Text>();
        _nextUpgradeImage = MyTools.FindChildObject(this.gameObject, "NextUpgrade").GetComponent<Image>();
        _nextUpgrade = MyTools.FindChildObject(this.gameObject, "BackNextUpgrade").GetComponent<CanvasGroup>();
        _buyButton = MyTools.FindChildObject(this.gameObject, "BuyButton").GetComponent<Button>();
        _lockedStatus = ((MyTools.FindChildObject(this.gameObject, "Locked") != null) ? true : false);
        _buttonCoinsImage = MyTools.FindChildObject(this.gameObject, "CoinIcon").GetComponent<Image>();
        _currentUpgradeImage = MyTools.FindChildObject(this.gameObject, "MainImage").GetComponent<Image>();
        _descriptionGroup = MyTools.FindChildObject(this.gameObject, "Description").GetComponent<CanvasGroup>();
        _descriptionToggle = MyTools.FindChildObject(this.gameObject, "DescriptionButton").GetComponent<Button>();
        _currentDescription = MyTools.FindChildObject(this.gameObject, "DescriptionText").GetComponent<Image>();
        _upgrades = MyTools.FindChildObject(this.gameObject, "Upgrades").GetComponent<UpgradesScript>();

        // The scene must contain a _ShopManager object before any card is initialized.
        _sprites = GameObject.Find("_ShopManager").GetComponent<ShopManager>().ShopItemSprites;
        _spriteNames = GameObject.Find("_ShopManager").GetComponent<ShopManager>().ShopItemNames;
    }

    /// <summary>
    /// Must run before any click handler, because it sets _type, _id and the GameObject name that
    /// those handlers and RefreshWeaponStats depend on.
    /// </summary>
    public void Initialize(ShopItemtype shopItemType, int id, string name, bool locked, int currentUpgrade, string amount, string price)
    {
        Init();
        _itemName.text = name;
        _type = shopItemType;
        _id = id;


        // Regular weapons switch to the long upgrade strip and hide the short one. The -1 and -2
        // tracks keep the short strip, which later loses slots 6 and 7.
        if (id != -1 && id != -2)
        {
            _upgrades = MyTools.FindChildObject(this.gameObject, "Upgrades_long").GetComponent<UpgradesScript>();
            MyTools.FindChildObject(this.gameObject, "Upgrades").SetActive(false);
        }
        else
        {
            MyTools.FindChildObject(this.gameObject, "Upgrades_long").SetActive(false);
        }

        _lockedStatus = locked;
        _price.text = price;
        // The price text starts centered. The weapon case shifts it 24 units right to make room
        // for the coin icon, and each maxed-out branch moves it back to 0.
        _price.rectTransform.anchoredPosition = new Vector2(0, 0);
        _price.rectTransform.sizeDelta = new Vector2(0, 0);

        UpdateImagesAcoordingly();
        // Cleared before the switch so that calling Initialize again does not stack description
        // handlers.
        _descriptionToggle.onClick.RemoveAllListeners();
        switch (shopItemType)
        {
            case ShopItemtype.Weapon:
                _nextUpgrade.alpha = (locked) ? 0 : 1;
                _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = (locked) ? 0 : 1;
                _upgrades.ChangeUpgradelevel(currentUpgrade);
                _buttonCoinsImage.enabled = true;
                _price.rectTransform.anchoredPosition = new Vector2(24, 0);
                _price.rectTransform.sizeDelta = new Vector2(0, 0);
                _buyButton.onClick.AddListener(() =>
				{
					this.OnWeaponClick(this.gameObject);
				});

				_descriptionToggle.onClick.AddListener(() =>
				{
					this.OnDescriptionButtonClick();
				});

                // A locked weapon keeps its buy handler but loses the description toggle.
                // UpdateImagesAcoordingly hides its buy button through alpha.
                if (locked)
                {
                    _descriptionToggle.onClick.RemoveAllListeners();
                }

                // With slots 6 and 7 hidden, the -1 and -2 tracks count as maxed out two levels
                // below _maxUpgradeLevel.
                if (id == -1 || id == -2)
                {
                    MyTools.FindChildObject(_upgrades.gameObject, "upgrade_6").SetActive(false);
                    MyTools.FindChildObject(_upgrades.gameObject, "Inactive_6").SetActive(false);
                    MyTools.FindChildObject(_upgrades.gameObject, "upgrade_7").SetActive(false);
                    MyTools.FindChildObject(_upgrades.gameObject, "Inactive_7").SetActive(false);

                    if (currentUpgrade == PersistentObject._maxUpgradeLevel - 2)
                    {
                        _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                        _nextUpgrade.alpha = 0;
                        _buttonCoinsImage.enabled = false;
                        _price.text = MAXED_OUT;
                        _price.rectTransform.anchoredPosition = new Vector2(0, 0);
                        _price.rectTransform.sizeDelta = new Vector2(0, 0);
                        // Removing the listener is what stops further purchases; the Maxed Out
                        // text alone does not.
                        _buyButton.onClick.RemoveAllListeners();
                    }
                }

                if (currentUpgrade == PersistentObject._maxUpgradeLevel)
                {
                    _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                    _nextUpgrade.alpha = 0;
                    _buttonCoinsImage.enabled = false;
                    _price.text = MAXED_OUT;
                    _price.rectTransform.anchoredPosition = new Vector2(0, 0);
                    _price.rectTransform.sizeDelta = new Vector2(0, 0);
                    _buyButton.onClick.RemoveAllListeners();
                }

                break;

            case ShopItemtype.CoinPack:
                // Coin packs and ads hide the upgrade strip, the next-upgrade preview and the coin
                // icon, because their button shows the price text as given rather than a coin
                // cost.
                _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                _nextUpgrade.alpha = 0;
                _buttonCoinsImage.enabled = false;
                _buyButton.onClick.AddListener(() =>
				{
					this.OnCoinPackClick(this.gameObject);
				});
                break;

            case ShopItemtype.VideoAD:
                _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                _nextUpgrade.alpha = 0;
                _buttonCoinsImage.enabled = false;
                _buyButton.onClick.AddListener(() =>
				{
					this.OnVideoAdClick(this.gameObject);
				});
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// Sets the card background, renames the GameObject to the type prefix plus _id, and chooses
    /// the main, next-level and description sprites. Every sprite name built here must exist in
    /// _spriteNames: Array.IndexOf returns -1 for a missing name, and indexing _sprites with -1
    /// throws.
    /// </summary>
    private void UpdateImagesAcoordingly()
    {
        string preName = string.Empty;

        switch (_type)
        {
            case ShopItemtype.Weapon:
                preName = "Weapon_";
                _backImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, "Green_Back")];
                break;
            case ShopItemtype.CoinPack:
                preName = "CoinPack_";
                _backImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, "Red_Back")];
                break;
            case ShopItemtype.VideoAD:
                preName = "VideoAd_";
                _backImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, "Green_Back")];
                break;
        }
        // The resulting name, such as "CoinPack_2" or "Weapon_-1", must keep the form prefix,
        // underscore, id. Split('_')[1] on "Weapon_-1" gives "-1", which int.Parse accepts.
        preName += _id.ToString();
        this.gameObject.name = preName;


        if (_type == ShopItemtype.Weapon)
        {
            int weaponLevel = 0;
            if (_id == -1)
            {
                weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel;
            }
            else if (_id == -2)
            {
                weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel;
            }
            else
            {
                weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_id].CurrentWeaponlevel;
            }
            // The level follows a second underscore, so level 2 of weapon 3 is "Weapon_3_2". At
            // the cap, the next-level name stays at the cap instead of going to cap + 1.
            string levelSpriteName = preName + "_" + weaponLevel;
            string nextLevelSpriteName = string.Empty;
            if (weaponLevel == PersistentObject._maxUpgradeLevel)
            {
                nextLevelSpriteName = preName + "_" + PersistentObject._maxUpgradeLevel;
            }
            else
            {
                nextLevelSpriteName = preName + "_" + (weaponLevel + 1);
            }

            // The description sprite uses only the id, as in "Weapon_3_text", and is looked up
            // even when the item is locked.
            _currentDescription.sprite = _sprites[System.Array.IndexOf(_spriteNames, "Weapon_" + _id + "_text")];

            if (_lockedStatus)
            {
                _currentUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, "Lock")];
                // Only the alpha changes; the button keeps the listener Initialize attached.
                MyTools.FindChildObject(this.gameObject, "BuyButton").GetComponent<CanvasGroup>().alpha = (_lockedStatus) ? 0 : 1;
            }
            else
            {
                _currentUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, levelSpriteName)];
                // Translate is relative, so this -30 adds to the per-id offsets below: for id -1
                // the net shift is -30 + 14 = -16. Running the method twice would apply the shifts
                // twice.
                _currentUpgradeImage.rectTransform.Translate(0, -30, 0);

                if (_id == -1 || _id == -2)
                {
                    // For the -1 and -2 tracks, the preview is set only below their cap of
                    // _maxUpgradeLevel - 2, so no sprite beyond that cap is looked up.
                    if (weaponLevel < PersistentObject._maxUpgradeLevel - 2)
                    {
                        _nextUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, nextLevelSpriteName)];
                    }
                }
                else
                {
                    _nextUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, nextLevelSpriteName)];
                }
            }

            // Adjusts the main image's height and position per id. Ids -2, -1 and 0 are adjusted
            // whether locked or not. Weapons 1, 2, 3 and 6 are adjusted only if the stored
            // Weapons[n].Locked is false, which is read from storage rather than from the locked
            // argument.
            switch (_id)
            {
                case -2:
                    _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 170);
                    break;

                case -1:
                    _currentUpgradeImage.rectTransform.Translate(0, 14, 0);
                    _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 151);
                    break;

                case 0:
                    _currentUpgradeImage.rectTransform.Translate(0, 8, 0);
                    _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 108);
                    break;

                case 1:
                    if (!CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[1].Locked)
                    {
                        _currentUpgradeImage.rectTransform.Translate(0, 7, 0);
                        _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 131);
                    }
                    break;

                case 2:
                    if (!CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[2].Locked)
                    {
                        _currentUpgradeImage.rectTransform.Translate(6, 13, 0);
                        _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 67.5f);
                        // Rotates the image 328 degrees about z, the same as 32 degrees clockwise.
                        _currentUpgradeImage.rectTransform.Rotate(0, 0, 328);
                    }
                    break;

                case 3:
                    if (!CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[3].Locked)
                    {
                        _currentUpgradeImage.rectTransform.Translate(0, 22, 0);
                        _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 103);
                    }
                    break;

                case 6:
                    if (!CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[6].Locked)
                    {
                        _currentUpgradeImage.rectTransform.Translate(0, -3, 0);
                        _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 93);
                    }
                    break;
            }
        }
        else
        {
            // Coin packs and ads use the bare name as the sprite, such as "CoinPack_2", at height
            // 200, shifted down 20.
            _currentUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, preName)];
            _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 200);
            _currentUpgradeImage.rectTransform.Translate(0, -20, 0);
        }

        // Runs after the branch above, so a video ad ends at height 160, and its -20 and +20
        // shifts cancel out.
        if (_type == ShopItemtype.VideoAD)
        {
            _currentUpgradeImage.rectTransform.sizeDelta = new Vector2(_currentUpgradeImage.rectTransform.sizeDelta.x, 160);
            _currentUpgradeImage.rectTransform.Translate(0, 20, 0);
        }
    }

    /// <summary>
    /// Redraws a weapon card after a level change, reading the new level from storage and building
    /// sprite names from the GameObject name. At the cap, or at _maxUpgradeLevel - 2 for the -1 and
    /// -2 tracks, it shows Maxed Out and drops the buy listener. Otherwise it shows the next
    /// level's preview, fills the upgrade strip and prints the stored ActualPrice.
    /// </summary>
    private void RefreshWeaponStats(int weaponNumber)
    {

        int weaponLevel = 0;

        if (weaponNumber == -1)
        {
            weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel;
        }
        else if (weaponNumber == -2)
        {
            weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel;
        }
        else
        {
            weaponLevel = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[_id].CurrentWeaponlevel;
        }


        string preName = this.gameObject.name + "_" + weaponLevel;
        _currentUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, preName)];
        if (weaponLevel == PersistentObject._maxUpgradeLevel)
        {
            _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _nextUpgrade.alpha = 0;
            _buttonCoinsImage.enabled = false;
            _price.text = MAXED_OUT;
            _price.rectTransform.anchoredPosition = new Vector2(0, 0);
            _price.rectTransform.sizeDelta = new Vector2(0, 0);
            _buyButton.onClick.RemoveAllListeners();
        }
        else
        {
            // Slots 6 and 7 are hidden again on each refresh for these tracks. The early return
            // keeps the code below from showing the strip and price again.
            if (weaponNumber == -1 || weaponNumber == -2)
            {
                MyTools.FindChildObject(_upgrades.gameObject, "upgrade_6").SetActive(false);
                MyTools.FindChildObject(_upgrades.gameObject, "Inactive_6").SetActive(false);
                MyTools.FindChildObject(_upgrades.gameObject, "upgrade_7").SetActive(false);
                MyTools.FindChildObject(_upgrades.gameObject, "Inactive_7").SetActive(false);

                if (weaponLevel == PersistentObject._maxUpgradeLevel - 2)
                {
                    _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                    _nextUpgrade.alpha = 0;
                    _buttonCoinsImage.enabled = false;
                    _price.text = MAXED_OUT;
                    _price.rectTransform.anchoredPosition = new Vector2(0, 0);
                    _price.rectTransform.sizeDelta = new Vector2(0, 0);
                    _buyButton.onClick.RemoveAllListeners();
                    return;
                }
            }

            _nextUpgrade.alpha = 1;
            _upgrades.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            _upgrades.ChangeUpgradelevel(weaponLevel);
            // The level here is below the cap, so level + 1 never goes past it. For example, level
            // 3 on "Weapon_0" gives "Weapon_0_4".
            string preName2 = this.gameObject.name + "_" + (weaponLevel + 1);
            _nextUpgradeImage.sprite = _sprites[System.Array.IndexOf(_spriteNames, preName2)];
            _buttonCoinsImage.enabled = true;
            _price.rectTransform.anchoredPosition = new Vector2(24, 0);
            _price.rectTransform.sizeDelta = new Vector2(0, 0);

            // OnWeaponClick has already raised the level by this point; the text shows whatever
            // the stored ActualPrice now holds.
            int cost = 0;
            if (weaponNumber == -1)
            {
                cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.ActualPrice;
            }
            else if (weaponNumber == -2)
            {
                cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.ActualPrice;
            }
            else
            {
                cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].ActualPrice;
            }
            _price.text = cost.ToString();
        }
    }

    public void OnDescriptionButtonClick()
    {
        // Toggles the description: alpha 0 becomes 1, and 1 becomes 0.
        _descriptionGroup.alpha = 1 - _descriptionGroup.alpha;
    }

	/// <summary>
	/// Takes the id from this card's name rather than from currentObj, so "Weapon_-2" gives -2.
	/// Each branch checks Coins &gt;= cost, so with 300 coins a cost of 300 succeeds and leaves 0.
	/// On success it deducts the cost, raises the level by one, redraws the card, refreshes the
	/// shop totals, plays a sound and reports the new level. Otherwise it opens the OutOfMoney
	/// panel, which must exist in the scene.
	/// </summary>
	public void OnWeaponClick(GameObject currentObj)
	{
		print("Weapon Bought : " + currentObj.name);

		int weaponNumber = int.Parse(this.gameObject.name.Split('_')[1]);


		if (weaponNumber == -1)
		{
			int cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.ActualPrice;
			if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins >= cost)
			{
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins -= cost;
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel += 1;
				// Called after the level change, because RefreshWeaponStats reads the level from
				// storage.
				this.RefreshWeaponStats(weaponNumber);
				GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
                SoundManager.PlaySoundFx("Shop_purchase");
                MyAnalytics.CustomTrack("PowerupsUpgrade", "CurrentPowerupsLevel", CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel);
                MyAnalytics.GoogleSendEvent("Upgrades", "Powerups", "CurrentLevel_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Powerups.CurrentPowerupLevel);
			}
			else
			{
                MyAnalytics.CustomTrack("OutOfMoney", "PanelShown", true);
                MyAnalytics.GoogleSendEvent("Out Of", "Money", "PanelShown");
				GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().ActivatePanel(true);
			}
		}

		else if (weaponNumber == -2)
		{
			int cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.ActualPrice;
			if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins >= cost)
			{
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins -= cost;
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel += 1;
				this.RefreshWeaponStats(weaponNumber);
				GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
                SoundManager.PlaySoundFx("Shop_purchase");
                MyAnalytics.CustomTrack("CharacterUpgrade", "CurrentCharacterLevel", CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel);
                MyAnalytics.GoogleSendEvent("Upgrades", "Character", "CurrentLevel_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel);
			}
			else
			{
                GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().ActivatePanel(true);
                MyAnalytics.CustomTrack("OutOfMoney", "PanelShown", true);
                MyAnalytics.GoogleSendEvent("Out Of", "Money", "PanelShown");

			}
		}

		else
		{
			int cost = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].ActualPrice;

			if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins >= cost)
			{
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins -= cost;
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].CurrentWeaponlevel += 1;
				this.RefreshWeaponStats(weaponNumber);
				GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
                SoundManager.PlaySoundFx("Shop_purchase");
                MyAnalytics.CustomTrack("WeaponUpgrade_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].ID, "CurrentWeaponLevel", CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].CurrentWeaponlevel);
                MyAnalytics.GoogleSendEvent("Upgrades", "Weapon_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].ID, "CurrentLevel_" + CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[weaponNumber].CurrentWeaponlevel);
			}
			else
			{
                MyAnalytics.CustomTrack("OutOfMoney", "PanelShown", 1);
                MyAnalytics.GoogleSendEvent("Out Of", "Money", "PanelShown");
				GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().ActivatePanel(true);
			}
		}
	}

	/// <summary>
	/// Starts a store purchase for the pack named in the card, so "CoinPack_2" gives 2. The coin
	/// amount comes from ShopItems[packNumber]. On platforms other than Android and iPhone, no
	/// purchase call is made.
	/// </summary>
	public void OnCoinPackClick(GameObject currentObj)
	{
		print("Coin Pack Bought");
		int packNumber = int.Parse(currentObj.name.Split('_')[1]);

		if(Application.platform == RuntimePlatform.Android)
			CustomUnitySingletonPersistent<StoreManager>.Instance.buyCoinPack(packNumber, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[packNumber].Amount);

		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// On iPhone, pack 4 goes to the store as pack 7 and pack 2 as pack 6, while the coin
			// amount still comes from the card's own pack.
			if (packNumber == 4)
                CustomUnitySingletonPersistent<StoreManager>.Instance.buyCoinPack(7, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[packNumber].Amount);
			else if (packNumber == 2)
                CustomUnitySingletonPersistent<StoreManager>.Instance.buyCoinPack(6, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[packNumber].Amount);
			else
                CustomUnitySingletonPersistent<StoreManager>.Instance.buyCoinPack(packNumber, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[packNumber].Amount);
		}
	}

    /// <summary>
    /// Each handler unsubscribes itself when it fires; OnVideoAdClick and OnDestroy remove those that
    /// an ad closed before its end leaves, so each fires once for each ad shown.
    /// </summary>
    void GiveReward()
    {
        MyAdMobManager.OnCollectReward -= GiveReward;

        // A fixed reward that does not depend on which ad was shown.
        int rewardCoins = 5000;

        Debug.Log("RewardUser: " + rewardCoins + " coins");
        CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins += rewardCoins;
		// Refreshes the shop so the new coin total shows right away.
		GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("RewardAd", "Completed", "Shop");
    }


    void ShowingAd()
    {
        MyAdMobManager.OnShowAd -= ShowingAd;
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("RewardAd", "Display", "Shop");
    }

    void ClickedAd()
    {
        MyAdMobManager.OnClickAd -= ClickedAd;
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("RewardAd", "Clicked", "Shop");
    }

    // A card left with handlers by an ad closed before its end must not be paid for a later ad.
    void OnDestroy()
    {
        MyAdMobManager.OnCollectReward -= GiveReward;
        MyAdMobManager.OnShowAd -= ShowingAd;
        MyAdMobManager.OnClickAd -= ClickedAd;
    }
	
    public void OnVideoAdClick(GameObject currentObj)
	{	
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
            // Handlers are subscribed only after show is called, and only when an ad is available.
            // Any left by an ad closed before its end are removed first, so each is subscribed once.
            MyAdMobManager.OnCollectReward -= GiveReward;
            MyAdMobManager.OnCollectReward += GiveReward;

            MyAdMobManager.OnShowAd -= ShowingAd;
            MyAdMobManager.OnShowAd += ShowingAd;
            MyAdMobManager.OnClickAd -= ClickedAd;
            MyAdMobManager.OnClickAd += ClickedAd;
        }
	}
	
	/// <summary>
	/// Turns an underscore-separated string into bullet lines: "Fast_Strong" becomes "► Fast\n►
	/// Strong\n". Empty input gives a single bullet with no text.
	/// </summary>
	private string ParseDescriptionText(string text)
	{
		string toReturn = string.Empty;
		
		string[] lines = text.Split('_');
		for(int i = 0; i < lines.Length; i++)
		{
			toReturn += "► " + lines[i] + "\n";
		}
		
		return toReturn;
	}
}
