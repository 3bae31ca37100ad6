/*
 * Runs the daily gift popup in two stages. ActivateDailyReward shows the amount, sets the popup's
 * CurrentState to 1 and, 0.75 s later, starts the gift animation and enables the button. The click
 * locks the button, plays the opening and adds the amount to both Coins and Score.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyReward : MonoBehaviour
{
	public Button ClickButton;

	public Animator DailyAnimator;
	public Animator GiftAnimator;

	public AnimationClip GiftOpenAnimation;

	public Text CoinsAmount;

	private int _coinsAmount;

	private float _generalAnimTime = 0.75f;
	public void ActivateDailyReward(int coins) 
	{
		_coinsAmount = coins;
		CoinsAmount.text = ConstructCoins(coins);
		ClickButton.onClick.AddListener(DailyRewardClick);

		MyTools.ChangeState(DailyAnimator, "CurrentState", 1);
		Invoke("StartGiftAnim",_generalAnimTime);
	}

	private string ConstructCoins(int amount)
	{
		return amount.ToString();
	}

	private void StartGiftAnim() 
	{
		MyTools.ChangeState(GiftAnimator, "CurrentState", 1);

		ClickButton.interactable = true;
	}

	private void DailyRewardClick()
	{		
		ClickButton.interactable = false;
		MyTools.ChangeState(GiftAnimator, "CurrentState", 2);
		// The popup closes only after the whole opening clip plus another 1.5 s has played.
		Invoke("EndTheDailyReward", GiftOpenAnimation.length +1.5f);
		CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Coins +=  _coinsAmount;
		CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Score +=  _coinsAmount;
		// TitlesceneManager compares this stored day-of-year with today's to decide whether to
		// offer the gift again.
		PlayerPrefs.SetInt("date_day", DateTime.Now.DayOfYear);
	}

	private void EndTheDailyReward()
	{
		MyTools.ChangeState(DailyAnimator, "CurrentState", 2);
	}

}
