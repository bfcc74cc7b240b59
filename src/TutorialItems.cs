using System;

/// <summary>
/// One non-consumable item per tutorial step; owning it marks the step done.
/// </summary>
[Serializable]
public class TutorialItems
{
	public GCGameItemReference StoryRun;
	public GCGameItemReference OrderBoardTip;
	public GCGameItemReference OrderDelivery;
	public GCGameItemReference OrderSpecial;
	public GCGameItemReference SpecialCleared;
	public GCGameItemReference LevelUp;
	public GCGameItemReference SecondSpecial;
	public GCGameItemReference BoosterMachine;
	public GCGameItemReference BoosterPurchase;
}
