/// <summary>
/// Cosmetic item that fits one vehicle slot.
/// </summary>
public interface ICosmeticItem
{
	CosmeticType CosmeticType { get; }
}
