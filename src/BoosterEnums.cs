/// <summary>
/// In-run power-ups. The order matters: (int)BoosterType indexes the booster icon lists.
/// </summary>
public enum BoosterType
{
	TURBO_BOOST,
	STACK_FREEZE,
	MONSTER_MINI,
	JUMP_GLIDE,
	BALLOON_STACK
}

/// <summary>
/// Purchase button of the booster machine. (int) value indexes the button animation triggers.
/// </summary>
public enum BoosterMachineButtonType
{
	Token,
	Advert,
	Gem
}
