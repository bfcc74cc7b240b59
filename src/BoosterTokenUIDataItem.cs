/// <summary>
/// Plain holder for a token count, a wait-time string and a full-tokens flag.
/// </summary>
public class BoosterTokenUIDataItem
{
    public string TimeToWait;
    public int Tokens;
    public bool HasFullBoosterTokens;
}
