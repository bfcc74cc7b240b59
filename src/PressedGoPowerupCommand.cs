/*
 * Leaves the booster machine step: it refreshes the booster machine UI items through
 * BoosterManager, then changes to LOAD, the same state PlayRunCommand enters when the booster
 * machine is unavailable.
 */
using UnityEngine;

public class PressedGoPowerupCommand : AbstractCommand 
{
	private GameStateMachine m_gameStateMachine;
	private BoosterManager m_boosterManager;

	public PressedGoPowerupCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
		m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
	}

	override protected void Execute (object[] a_data)
	{
		m_boosterManager.UpdateBoosterMachineUIItems ();
		m_gameStateMachine.ChangeState (GameState.LOAD);
	}
}
