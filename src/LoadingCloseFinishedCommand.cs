/*
 * Moves the state machine on when a loading close step finishes: TUTORIAL_LOAD leads to
 * TUTORIAL_READY, and any other current state leads to GAME_READY.
 */
using UnityEngine;

public class LoadingCloseFinishedCommand : AbstractCommand 
{
    private GameStateMachine	m_gameStateMachine;
	
	public LoadingCloseFinishedCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

	override protected void Execute (object[] a_data)
	{
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_LOAD)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_READY);
        }
        else
        {
            m_gameStateMachine.ChangeState(GameState.GAME_READY);
        }
	}
}
