/// <summary>
/// Saved tap-to-unlock state of the bonus cosmetics.
/// </summary>
[System.Serializable]
public class TapToUnlockData
{
}
