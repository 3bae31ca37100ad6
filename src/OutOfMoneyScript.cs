/*
 * Shows and hides an out-of-funds panel that offers one coin pack. ActivatePanel(true) fills in
 * that pack's price, sets the Animator's CurrentState to 1, makes the BlackStuff overlay catch
 * input and plays one of two sounds. ActivatePanel(false) sets state 2 and releases input.
 * MakePurchase buys the pack, closes the panel and refreshes the shop UI if one exists. Start must
 * run before these calls, because it fetches the Animator and the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOfMoneyScript : MonoBehaviour
{
    private Animator _animator;
    private CanvasGroup _blackStuff;
    public Text Price;
    /// <summary>
    /// Set to 1 here and changed nowhere in this class, so the panel always offers pack 1, whose
    /// product id is CoinPacksName + "1".
    /// </summary>
    private int _currentPack;

    public OutOfMoneyScript()
    {
        _currentPack = 1;
    }

    // Use this for initialization
    void Start()
    {

        _animator = GetComponent<Animator>();
        _blackStuff = MyTools.FindChildObject(this.gameObject, "BlackStuff").GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivatePanel(bool mode)
    {
        if (mode)
        {
            PurchasableItem item = Unibiller.GetPurchasableItemById(CustomUnitySingletonPersistent<StoreManager>.Instance.CoinPacksName + _currentPack);
            string priceString = string.Empty;

            if (item != null)
            {
                priceString = item.localizedPriceString;
            }

            // The stored euro price is used only when the store returns an item whose localized
            // price is null. A missing item leaves the price text empty.
            if (priceString == null)
            {
                float price = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[_currentPack].Price;
                priceString = price.ToString() + " €";
            }
            Price.text = priceString;
            MyTools.ChangeState(_animator, "CurrentState", 1);
            _blackStuff.blocksRaycasts = _blackStuff.interactable = true;

            // Plays sound variant 1 when MyTools.GetChance(50) is true, otherwise variant 2.
            SoundManager.PlaySoundFx("Shop_out_of_funds_"+(MyTools.GetChance(50)?1:2));
        }
        else
        {
            MyTools.ChangeState(_animator, "CurrentState", 2);
            _blackStuff.blocksRaycasts = _blackStuff.interactable = false;
        }
    }

    public void MakePurchase()
    {
        CustomUnitySingletonPersistent<StoreManager>.Instance.buyCoinPack(_currentPack, CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.ShopItems[_currentPack].Amount);
        ActivatePanel(false);

        if (GameObject.Find("_ShopManager") != null)
            GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
    }
}
