/// <summary>
/// A group of cosmetics in the cosmetics panel.
/// </summary>
public class CosmeticsGroupUIDataItem
{
}
