/// <summary>
/// The player's saved record, returned by GamePlayerService.Data. Times are UTC file times.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public int PlayerLevel = 1;
	public int TotalPackagesDelivered;
	public int SpecialPackageCounter;

	/// <summary>
	/// One entry per order-board slot, indexed like the board.
	/// </summary>
	public PlayerSlotData[] SlotData;
	public TapToUnlockData TapToUnlockData;
	/// <summary>
	/// When the shop's free loot box is ready again.
	/// </summary>
	public long FreeLootBoxEndTime;
	/// <summary>
	/// When the next booster token is given; 0 while no wait runs.
	/// </summary>
	public long BoosterTokenEndTime;

	// -- Special event challenge
	public bool ChallengeActive;
	public bool ChallengeCompleted;
	public bool ChallengeCompletedPopupShown;
	public bool ChallengeRewardClaimed;
	public int ChallengeProgress;
	public long ChallengeStartTime;
	public long ChallengeEndTime;
	public long EndDateOfMostRecentEvent;
	public long TimeWhichLastRunWasFinished;
	public SpecialEvents CurrentSpecialEvent;
}
