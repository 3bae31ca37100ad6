/*
 * Shows or hides the out-of-energy panel and handles buying a full energy refill with coins.
 * Showing it writes the current refill price, plays animator state 1 and makes the BlackStuff
 * overlay block clicks, and hiding reverses this. _animator and _blackStuff are set in Start, so
 * ActivatePanel relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
public class OutOfEnergyScript : MonoBehaviour
{
    private Animator _animator;
    private CanvasGroup _blackStuff;

    // Use this for initialization
    void Start()
    {
        _animator = GetComponent<Animator>();
        _blackStuff = MyTools.FindChildObject(gameObject, "BlackStuff").GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivatePanel(bool mode)
    {
        if (mode)
        {
            MyTools.FindChildObject(gameObject, "BuyPrice").GetComponent<Text>().text = EnergyManager.Instance.RefillAmount.ToString();
            MyTools.ChangeState(_animator, "CurrentState", 1);
            _blackStuff.blocksRaycasts = true;
            _blackStuff.interactable = true;
        }
        else
        {
            MyTools.ChangeState(_animator, "CurrentState", 2);
            _blackStuff.blocksRaycasts = false;
            _blackStuff.interactable = false;
        }
    }
    public void MakePurchase()
    {
        ActivatePanel(false);
        if (DataStorage.Instance.persistentObject.Coins - EnergyManager.Instance.RefillAmount < 0)
        {
            if (GameObject.Find("OutOfMoney") != null)
            {
                GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().ActivatePanel(true);
            }
        }
        else
        {
            // Coins are deducted before FullRefill because RefillAmount is computed from missing
            // energy and drops to 0 once the bar is full.
            DataStorage.Instance.persistentObject.Coins -= EnergyManager.Instance.RefillAmount;
            EnergyManager.Instance.FullRefill();
        }

        if(GameObject.Find("_ShopManager") )
        GameObject.Find("_ShopManager").GetComponent<ShopManager>().UpdateUI();
    }
}
