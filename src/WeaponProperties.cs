/// <summary>
/// A weapon's save slot and how it fires its bursts.
/// </summary>
[System.Serializable]
public class WeaponProperties
{
	// The index of the weapon in PersistentObject.Weapons.
	public int WeaponIdx;
	public bool IsBurstEnabled;
	public float BurstDelay = 0.1f;
	public int MaxBurstBullets = 3;
	public int MinBurstBullets = 1;
	public bool IsBurstDependentOnPower;
}
