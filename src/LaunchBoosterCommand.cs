/*
 * Handles a booster launch request: the booster type comes in a_data[0], one owned unit of the
 * matching consumable is spent if any is owned, and BoosterManager is told whether that booster is
 * active. Only after a successful spend does BoosterLauncher activate the booster, and the
 * duration it returns is sent with the type so the booster button can start filling.
 */
using UnityEngine;

public class LaunchBoosterCommand : AbstractCommand
{
	private BoosterManager m_boosterManager;
	private BoosterLauncher m_boosterLauncher;
	private GameConfigService m_gameConfigService;
	private MessageService    m_messageService;
	private TransactionManager m_transactionManager;
	public LaunchBoosterCommand (string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
		m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher> ();
		m_gameConfigService = m_dependancyContainer.Get<GameConfigService> ();
		m_messageService = m_dependancyContainer.Get<MessageService> ();
		m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
	}
	
	/// <summary>
	/// Types outside the five listed cases fall to default, leave useSuccess false, and so neither
	/// touch BoosterManager nor launch anything.
	/// </summary>
	protected override void Execute (object[] a_data)
	{
		BoosterType boosterType = (BoosterType)a_data [0];	
		bool useSuccess = false;
		switch (boosterType) 
		{
		case BoosterType.BALLOON_STACK:
			{
				useSuccess = ConsumeBooster<BalloonStackConsumable> ();
				// Called with the spend result on both outcomes, so a booster the player does not
				// own is reported with false.
				m_boosterManager.SetBoosterActive (BoosterType.BALLOON_STACK, useSuccess);
				break;
			}
		case BoosterType.JUMP_GLIDE:
			{ 
				useSuccess = ConsumeBooster<JumpGlideConsumable>();
				m_boosterManager.SetBoosterActive (BoosterType.JUMP_GLIDE, useSuccess);
				break;
			}
		case BoosterType.MONSTER_MINI:
			{			
				useSuccess = ConsumeBooster<MonsterMiniConsumable>();
				m_boosterManager.SetBoosterActive (BoosterType.MONSTER_MINI, useSuccess);
				break;
			}
		case BoosterType.TURBO_BOOST:
			{
				useSuccess = ConsumeBooster<TurboBoostConsumable>();
				m_boosterManager.SetBoosterActive (BoosterType.TURBO_BOOST, useSuccess);
				break;
			}
		case BoosterType.STACK_FREEZE:
			{
				useSuccess = ConsumeBooster<StackFreezeConsumable>();
				m_boosterManager.SetBoosterActive(BoosterType.STACK_FREEZE, useSuccess);
				break;
			}
		default:
			break;
		}

		if (useSuccess) 
		{
			float boosterDuration = m_boosterLauncher.Activate(boosterType);
			m_messageService.Send("START_BOOSTER_BUTTON_FILL", new object[] {boosterDuration, boosterType});
		}
	}
		
	/// <summary>
	/// Returns false without spending when the owned count is zero or below; otherwise asks to
	/// spend exactly one unit, tagged Origin.LAUNCH_BOOSTER, and returns true. For example, an
	/// owned count of 3 leads to one SpendAmountOfItem call for 1 unit.
	/// </summary>
	private bool ConsumeBooster<T>() where T : GCConsumableGameItem
	{
		int ownedObject =  m_gameConfigService.GameItemConfig.GetNumConsumableOwned<T>( );
		if (ownedObject <= 0)
		{
			//don't own the object so can't use it
			return false;
		}		
		m_transactionManager.SpendAmountOfItem<T> (1, Origin.LAUNCH_BOOSTER, true);
		return true;
	}
}
