/// <summary>
/// Cosmetic slot of the vehicle, one per CosmeticConfig part; NONE means no filter.
/// </summary>
public enum CosmeticType
{
	NONE,
	WHEELS,
	SKIN,
	TOPPER,
	TRAIL,
	ARIAL,
	CABIN
}

/// <summary>
/// Cosmetic rarity; NONE means no filter.
/// </summary>
public enum Rarity
{
	NONE,
	COMMON,
	RARE,
	EPIC
}

/// <summary>
/// Which side of the car the cosmetics preview shows.
/// </summary>
public enum SideOfCar
{
	FRONT,
	BACK
}

/// <summary>
/// Tab the shared upgrades/cosmetics panel opens on.
/// </summary>
public enum UpgradeCosmeticsScreen
{
	VEHICLEUPGRADE,
	COSMETICS
}
