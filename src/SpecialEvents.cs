using System;

/// <summary>
/// One time-limited event. Dates are strings that Convert.ToDateTime reads, e.g. "2018-12-21".
/// </summary>
[Serializable]
public class SpecialEvents
{
	public string StartDate;
	public string EndDate;
	/// <summary>
	/// Last day a challenge may start: EndDate less ChallengeDurationInDays.
	/// </summary>
	public string LatestChallengeStartDate;
	public bool ReplacesSprites;
	public int ChallengeDurationInDays;
	/// <summary>
	/// Boxes to deliver to complete the challenge.
	/// </summary>
	public int ChallengeRequirements;
	public string RewardItemID;
}
