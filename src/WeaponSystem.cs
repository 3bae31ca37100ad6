/*
 * Gives the player a rotating set of three weapons for the level, chosen in Awake from those
 * unlocked in DataStorage, and moves to the next weapon after every shot. Awake picks the set,
 * registers each weapon's bullets, clusters and the explosions in the ObjectPooler, then equips
 * SelectedWEaponsList[WeaponIndex]. Equipping reads the weapon's level from DataStorage to choose
 * its rank sprite, and laser weapons show on LaserHand's LaserGun instead of EquippedWeapon. A
 * crit queued by MakeNextHitACrit, or IsHardCrit, changes the next FireWeapon call, and burst
 * weapons fire their remaining shots from a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponSystem : MonoBehaviour
{
    /// <summary>
    /// When set, the selection is three copies of the CurrentWeapon assigned in the Inspector,
    /// because GetThreeRandomWeapons runs before CurrentWeapon is replaced.
    /// </summary>
    public bool ForceThisWeapon;
    public Weapon CurrentWeapon;
    public Transform WeaponOffset;
    public Transform LaserOffset;
    public static event SimpleIntTransmitter OnChangeWeaponTo;
    public List<Weapon> WeaponsList;
    public List<Weapon> SelectedWEaponsList;
    public List<Explosion> Explosions;
    public int WeaponIndex;
    private ObjectPooler _objPool;
    public SpriteRenderer EquippedWeapon;
    public GameObject LaserHand;
    public SpriteRenderer LaserGun;
    /// <summary>
    /// Set by MakeNextHitACrit and cleared by every FireWeapon call.
    /// </summary>
    private bool _isCrit;
    public bool IsHardCrit;
    public float HardCritCap;

    // Use this for initialization
    private void Awake()
    {
        // Must run first, because the pool setup and the equip step below both read
        // SelectedWEaponsList.
        GetThreeRandomWeapons();
        InstantiateObjectPool();
        // Moves the Inspector-assigned weapon; the selected weapon then replaces it and is moved
        // again at the end of Awake.
        CurrentWeapon.gameObject.transform.position = WeaponOffset.position;
        CurrentWeapon = SelectedWEaponsList[WeaponIndex];
        int rank = 0;
        LaserHand.SetActive(false);
        // Weapon level is looked up by bullet type in DataStorage slots: RockBullet 0, Boomerang
        // 1, BoneScript 2, StickyBomb 3, SquareWheelGhost 4, RailGunBulletv2 5, PlasmaBall 6. The
        // two laser types also show LaserHand, which was hidden just above. SwitchWeaponTo repeats
        // this, but Awake raises no OnChangeWeaponTo.
        if (CurrentWeapon.BulletInstance is RockBullet)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[0]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is Boomerang)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[1]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is BoneScript)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[2]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is StickyBomb)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[3]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is SquareWheelGhost)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[4]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is PlasmaBall)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[6]
                    .CurrentWeaponlevel;
            LaserHand.SetActive(true);
        }
        if (CurrentWeapon.BulletInstance is RailGunBulletv2)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[5]
                    .CurrentWeaponlevel;
            LaserHand.SetActive(true);
        }
        // RankSprites is indexed from level 1, so level 3 uses RankSprites[2]; the laser weapons
        // then move that sprite to LaserGun and leave EquippedWeapon blank.
        EquippedWeapon.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        if (CurrentWeapon.BulletInstance is PlasmaBall)
        {
            EquippedWeapon.sprite = null;
            LaserGun.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        }
        if (CurrentWeapon.BulletInstance is RailGunBulletv2)
        {
            EquippedWeapon.sprite = null;
            LaserGun.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        }
        CurrentWeapon.gameObject.transform.position = WeaponOffset.position;
    }

    private void GetThreeRandomWeapons()
    {
        print("=== Randomizing");
        List<Weapon> unlockedWeapons = new List<Weapon>();
		for (int i = 0; i < WeaponsList.Count; i++)
		{
		    // Lock state is looked up by each weapon's WeaponProps.WeaponIdx, not by its position
		    // in WeaponsList.
		    if (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[WeaponsList[i].WeaponProps.WeaponIdx].Locked)
            {
                continue;
            }
		    unlockedWeapons.Add(WeaponsList[i]);
        }
        print("temp List has " + unlockedWeapons.Count + " elements.");
		SelectedWEaponsList = new List<Weapon>();
		int firstIndex = 0;
		// On levels 2, 4, 8, 14 and 27 the first slot is the unlocked weapon at firstIndex, capped at the
		// last index. For example, level 8 with 3 unlocked weapons gives firstIndex = 2. On any other
		// level the first slot is random.
		switch (CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.CurrentLevel)
		{
		    case 2:
		        if (unlockedWeapons.Count - 1 <= 1)
		        {
		            firstIndex = unlockedWeapons.Count - 1;
		        }
		        else
		        {
		            firstIndex = 1;
		        }
		        break;
            case 4:
                if (unlockedWeapons.Count - 1 <= 2)
                {
                    firstIndex = unlockedWeapons.Count - 1;
                }
                else
                {
                    firstIndex = 2;
                }
                break;
            case 8:
                if (unlockedWeapons.Count - 1 <= 3)
                {
                    firstIndex = unlockedWeapons.Count - 1;
                }
                else
                {
                    firstIndex = 3;
                }
                break;
            case 14:
                if (unlockedWeapons.Count - 1 <= 4)
                {
                    firstIndex = unlockedWeapons.Count - 1;
                }
                else
                {
                    firstIndex = 4;
                }
                break;
            case 27:
                if (unlockedWeapons.Count - 1 <= 5)
                {
                    firstIndex = unlockedWeapons.Count - 1;
                }
                else
                {
                    firstIndex = 5;
                }
                break;
            default:
                // The int overload of Random.Range excludes its upper bound, giving an index from
                // 0 to Count - 1. At least one weapon must be unlocked, or the list lookups below
                // throw.
                firstIndex = UnityEngine.Random.Range(0, unlockedWeapons.Count);
		        break;
        }
		print("ce plm: " + firstIndex + "ceplmLength: " + unlockedWeapons.Count);
		if (ForceThisWeapon)
		{
            for (int i = 0; i < 3; i++)
            {
                SelectedWEaponsList.Add(CurrentWeapon);
            }
        }
        else
        {
            // Only the first slot follows the level rule. The other two are drawn at random with
            // repeats allowed, so with one unlocked weapon all three slots hold it.
            SelectedWEaponsList.Add(unlockedWeapons[firstIndex]);
            for (int i = 0; i < 2; i++)
            {
                int random = UnityEngine.Random.Range(0, unlockedWeapons.Count);
                SelectedWEaponsList.Add(unlockedWeapons[random]);
            }
        }
        print("SelectedWEaponsList List has " + SelectedWEaponsList.Count + " elements.");
    }

    private void InstantiateObjectPool()
    {
        _objPool = GetComponent<ObjectPooler>();
        for (int i = 0; i < SelectedWEaponsList.Count; i++)
        {
            // Every selected weapon gets the laser barrel and the pool reference. Its bullet type
            // gets 10 pooled instances, plus 20 cluster instances when the bullet has clusters.
            SelectedWEaponsList[i].LaserBarrel = LaserOffset;
            SelectedWEaponsList[i].ObjectPoolRef = _objPool;
            _objPool.InsertPool(SelectedWEaponsList[i].BulletInstance, 10);
            if (!SelectedWEaponsList[i].BulletInstance.HasClusters)
            {
                continue;
            }
            _objPool.InsertPool(SelectedWEaponsList[i].BulletInstance.ClusterInstance, 20);
        }

        for (int i = 0; i < Explosions.Count; i++)
        {
            // Each explosion type gets 10 pooled instances, whichever weapons were chosen.
            _objPool.InsertPool(Explosions[i], 10);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        //Debug for swapping weapons
        if (Input.GetKeyDown(KeyCode.E))
        {
            // E and Q step forward and back through the selected weapons.
            NextWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            PreviousWeapon();
        }
    }

    private void PreviousWeapon()
    {
        WeaponIndex--;
        if (WeaponIndex < 0)
        {
            // Wraps from the first slot to the last, for example 0 to 2 with three weapons.
            WeaponIndex = SelectedWEaponsList.Count - 1;
        }
        SwitchWeaponTo(WeaponIndex);
        // SwitchWeaponTo leaves the position alone, so both step methods move the new weapon to
        // WeaponOffset.
        CurrentWeapon.gameObject.transform.position = WeaponOffset.position;
    }

    public void NextWeapon()
    {
        WeaponIndex++;
        if (WeaponIndex >= SelectedWEaponsList.Count)
        {
            WeaponIndex = 0;
        }
        SwitchWeaponTo(WeaponIndex);
        CurrentWeapon.gameObject.transform.position = WeaponOffset.position;
    }

    /// <summary>
    /// Expects an index within SelectedWEaponsList; after updating the sprites it announces the
    /// index through OnChangeWeaponTo.
    /// </summary>
    public void SwitchWeaponTo(int weaponIndex)
    {
        CurrentWeapon = SelectedWEaponsList[weaponIndex];
        LaserHand.SetActive(false);
        int rank = 0;
        if (CurrentWeapon.BulletInstance is RockBullet)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[0]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is Boomerang)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[1]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is BoneScript)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[2]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is StickyBomb)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[3]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is SquareWheelGhost)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[4]
                    .CurrentWeaponlevel;
        }
        if (CurrentWeapon.BulletInstance is PlasmaBall)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[6]
                    .CurrentWeaponlevel;
            LaserHand.SetActive(true);
        }
        if (CurrentWeapon.BulletInstance is RailGunBulletv2)
        {
            rank = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[5]
                    .CurrentWeaponlevel;
            LaserHand.SetActive(true);
        }
        EquippedWeapon.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        if (CurrentWeapon.BulletInstance is PlasmaBall)
        {
            EquippedWeapon.sprite = null;
            LaserGun.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        }
        if (CurrentWeapon.BulletInstance is RailGunBulletv2)
        {
            EquippedWeapon.sprite = null;
            LaserGun.sprite = CurrentWeapon.BulletInstance.RankSprites[rank - 1];
        }
        if (OnChangeWeaponTo != null)
        {
            OnChangeWeaponTo(weaponIndex);
        }
    }

    public void FireWeapon(float power, bool coordLocked, Vector3 coordinates, bool blockCrit = false)
    {
        // A hard crit fires capped at HardCritCap, drops any queued crit and advances, skipping
        // the normal fire and any burst.
        if (IsHardCrit)
        {
            CurrentWeapon.FireHardCrit(power, HardCritCap, coordLocked, coordinates);
            _isCrit = false;
            NextWeapon();
            return;
        }
        // blockCrit cancels a crit queued by MakeNextHitACrit and is also passed on to the
        // weapon's normal fire.
        if (blockCrit)
        {
            _isCrit = false;
        }
        if (!_isCrit)
        {
            CurrentWeapon.Fire(power, false, blockCrit, coordLocked, coordinates); 
        }
        else
        {
            CurrentWeapon.Fire(power, true, false, coordLocked, coordinates);
        }
        if (CurrentWeapon.WeaponProps.IsBurstEnabled)
        {
            // StartCoroutine runs BurstFire up to its first yield at once, so the coroutine stores
            // this weapon before NextWeapon below switches away.
            StartCoroutine(BurstFire(power, CurrentWeapon.WeaponProps.BurstDelay, 
                CurrentWeapon.WeaponProps.MaxBurstBullets, CurrentWeapon.WeaponProps.MinBurstBullets,
                CurrentWeapon.WeaponProps.IsBurstDependentOnPower));
        }
        _isCrit = false;
        // Every shot advances to the next selected weapon, wrapping from the last to the first.
        NextWeapon();
    }


    public void SendJimsBuffsToWeapon(float damageCoefficient)
    {
        // Only the current weapon gets the multiplier; the other selected weapons keep whatever
        // value they had.
        CurrentWeapon.BulletDamageMultiplier = damageCoefficient;
    }

    private IEnumerator BurstFire(float power, float burstDelay, int maxBurstBullets, int minBurstBullets, bool dependsOnPower)
    {
        Weapon BurstWeapon = CurrentWeapon;
        // With dependsOnPower, for example max 5, min 1, power 0.5: floor(4 * 0.5 + 1) = 3 bullets. The loop
        // fires count - 1 extra shots because the first shot was already fired. Here that is 2
        // extra.
        int burstBullets = dependsOnPower ? Mathf.FloorToInt(((maxBurstBullets - minBurstBullets) * power) + minBurstBullets) : maxBurstBullets;
        while (burstBullets > 1)
        {
            burstBullets--;
            yield return new WaitForSeconds(burstDelay);
            // Extra shots never crit, are not coordinate-locked, pass a zero vector and wait
            // burstDelay before each one; a count of 1 or less fires nothing extra.
            BurstWeapon.FireBurst(power, false, false, false, new Vector3());
        }
    }

    public void HideLaserHand()
    {
        LaserHand.SetActive(false);
    }

    public void MakeNextHitACrit()
    {
        // The flag holds until the next FireWeapon call, which uses it and clears it.
        _isCrit = true;
    }
    /// <summary>
    /// Signature of OnChangeWeaponTo, carrying the new index into SelectedWEaponsList.
    /// </summary>
    public delegate void SimpleIntTransmitter (int val);
}
