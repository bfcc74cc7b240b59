/// <summary>
/// Called with the booster machine's context after a rewarded advert for a booster.
/// </summary>
public delegate void WatchAdSuccess(CraftableBoosterDataItem a_craftableBoosterDataItem);
