/*
 * Sets up an existing card object as a weapon, coin pack or video ad by passing fixed arguments to
 * ShopItem.Initialize, then returns that same GameObject. The object must already carry a
 * ShopItem. A weapon's numeric price becomes text. Coin packs are unlocked at level 0. The video
 * ad uses id 0, so it is named "VideoAd_0" and its button reads GET COINS.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemFactory
{
    private ShopItem _shopItem;

    public ShopItemFactory()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject CreateWeapon(GameObject go, int id, string name, bool locked, int currentUpgrade, float price)
    {
        _shopItem = go.GetComponent<ShopItem>();
        _shopItem.Initialize(ShopItem.ShopItemtype.Weapon, id, name, locked, currentUpgrade, string.Empty, price.ToString());
        return _shopItem.gameObject;
    }

    public GameObject CreateCoinPack(GameObject go, int id, string name, string amount, string price)
    {
        _shopItem = go.GetComponent<ShopItem>();
        _shopItem.Initialize(ShopItem.ShopItemtype.CoinPack, id, name, false, 0, amount, price);
        return _shopItem.gameObject;
    }

    public GameObject CreateVideoAd(GameObject go, string name)
    {
        _shopItem = go.GetComponent<ShopItem>();
        _shopItem.Initialize(ShopItem.ShopItemtype.VideoAD, 0, name, false, 0, string.Empty, "GET COINS");
        return _shopItem.gameObject;
    }
}
