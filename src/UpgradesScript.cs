/*
 * Shows an upgrade level as pips, enabling images upgrade_1 up to currentUpgradeLevel and hiding
 * the rest up to the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesScript : MonoBehaviour {

	public void ChangeUpgradelevel(int currentUpgradeLevel)
	{
		for (int i =1 ; i <= PersistentObject._maxUpgradeLevel;i++)
		{
			GameObject go = MyTools.FindChildObject(gameObject,"upgrade_"+i);
			if (i > currentUpgradeLevel)
			{
				go.GetComponent<Image>().enabled = false;
			}
			else 
			{
				go.GetComponent<Image>().enabled = true;
			}
		}
	}
}
