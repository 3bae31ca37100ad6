/*
 * Regenerates energy from wall-clock time: the timestamp saved under "save_energy" in PlayerPrefs
 * becomes whole points on Start and again every TimeToFillFullBar / MaximumEnergy seconds (480 s
 * with the defaults), capped at MaximumEnergy. The fraction toward the next point is kept by
 * backdating the saved timestamp, and the bar's fill shows the in-session counter. ConsumeEnergy
 * spends points or opens the out-of-energy panel, and FullRefill fills the bar for purchases.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class EnergyManager : CustomUnitySingletonPersistent<EnergyManager>
{
    private int _refillAmount;

    public static int MaximumEnergy = 15;
    public static int TimeToFillFullBar = 7200;
    public static int NormalEnergyCost = 1;
    public static int ReducedEnergyCost = 1;
    public static int TotalRefillCost = 20000;

    float count = 0;


    public int RefillAmount
    {
        get
        {
            // The coin price scales with missing points: with the defaults each point costs 20000
            // / 15 ≈ 1333.3, so 5 missing points cost (int)6666.67 = 6666.
            return (int)((MaximumEnergy - DataStorage.Instance.persistentObject.Energy) * ((float)TotalRefillCost / (float)MaximumEnergy));
        }
    }
    void Start()
    {
        RefillEnergy();
    }
    void Update()
    {
        // When timeScale is near zero the unscaled delta is used, so regeneration keeps counting
        // while the game is paused.
        count += Mathf.Abs(Time.timeScale) < 0.01f ? Time.unscaledDeltaTime : Time.deltaTime;

        if (count >= (double)TimeToFillFullBar / (double)MaximumEnergy)
        {
            RefillEnergy();
            count = 0;
        }
        
    }

    void FixedUpdate()
    {
        UpdateUI();
    }

    public void RefillEnergy()
    {
        DateTime lastTimeEnergySave;
        // With no saved value the current time is used, so the first run adds nothing.
        lastTimeEnergySave = DateTime.Parse(PlayerPrefs.GetString("save_energy", DateTime.Now.ToString("o")), CultureInfo.InvariantCulture);

        TimeSpan timeSinceLastLogin = DateTime.Now - lastTimeEnergySave;
        // Example: 1000 s elapsed gives 1000 × 15 / 7200 ≈ 2.08, so 2 points are added and the
        // timestamp is saved about 0.08 × 480 ≈ 40 s before now.
        double energyFromLastLogin = ConvertSecondsToEnergy(timeSinceLastLogin.TotalSeconds);

        print("Recharging energy: " + energyFromLastLogin);
        // Whole points are added; the fraction toward the next point is kept by saving the new
        // timestamp that much earlier, unless the energy is full.
        DataStorage.Instance.persistentObject.Energy += (int)energyFromLastLogin;
        if (DataStorage.Instance.persistentObject.Energy >= MaximumEnergy)
        {
            DataStorage.Instance.persistentObject.Energy = MaximumEnergy;
            energyFromLastLogin = 0;
        }
        UpdateUI();
        SaveEnergyTimer(energyFromLastLogin % 1);
        
    }

    public void FullRefill()
    {
        DataStorage.Instance.persistentObject.Energy = MaximumEnergy;
        UpdateUI();
        SaveEnergyTimer();
    }

    private void UpdateUI()
    {
        if (GameObject.Find("EnergyBar") != null)
        {
            if (DataStorage.Instance.persistentObject.Energy < MaximumEnergy)
            {
                MyTools.FindChildObject(GameObject.Find("EnergyBar"), "ActualEnergyBar").GetComponent<Image>().fillAmount = count / ((float)TimeToFillFullBar / (float)MaximumEnergy);
            }
            else
            {
                MyTools.FindChildObject(GameObject.Find("EnergyBar"), "ActualEnergyBar").GetComponent<Image>().fillAmount = 1f;
            }

            MyTools.FindChildObject(GameObject.Find("EnergyBar"), "CurrentEnergy").GetComponent<Text>().text = DataStorage.Instance.persistentObject.Energy + "/" + MaximumEnergy;
        }
    }

    public double ConvertSecondsToEnergy(double seconds)
    {
        return (double)MaximumEnergy / (double)TimeToFillFullBar * seconds;
    }


    public void ConsumeEnergy(int amount, System.Action onComplete)
    {
        // When energy is short, nothing is deducted and onComplete is not called.
        if (DataStorage.Instance.persistentObject.Energy - amount < 0)
        {
            GameObject.Find("OutOfEnergy").GetComponent<OutOfEnergyScript>().ActivatePanel(true);
            MyAnalytics.GoogleSendEvent("Out Of", "Energy", "PanelShown");
        }
        else
        {
            DataStorage.Instance.persistentObject.Energy -= amount;
            onComplete();
        }
    }

    public void SaveEnergyTimer(double progress = 0)
    {
        // progress is a fraction of one point; it is turned into seconds (×480 with the defaults)
        // and subtracted from now.
        PlayerPrefs.SetString("save_energy", DateTime.Now.AddSeconds(-progress * TimeToFillFullBar / MaximumEnergy).ToString("o"));
    }
}
