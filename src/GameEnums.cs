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
/// Type of a VIP reward item: a depot look, or a toolbox opened when the reward is claimed.
/// </summary>
public enum EVipRewardType
{
	DEPOT,
	MECHANICS_TOOLBOX,
	DECORATORS_TOOLBOX
}
