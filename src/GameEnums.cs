/// <summary>
/// Outcome of a run reported to analytics.
/// </summary>
public enum RunResult
{
	WIN
}

/// <summary>
/// Work-order interaction reported to analytics.
/// </summary>
public enum InteractionType
{
	PLAY
}

/// <summary>
/// Type of a VIP reward item.
/// </summary>
public enum EVipRewardType
{
}
