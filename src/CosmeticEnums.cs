/// <summary>
/// Cosmetic slot; NONE means no filter.
/// </summary>
public enum CosmeticType
{
	NONE,
	WHEELS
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
}

/// <summary>
/// Tab the shared upgrades/cosmetics panel opens on.
/// </summary>
public enum UpgradeCosmeticsScreen
{
	VEHICLEUPGRADE,
	COSMETICS
}
