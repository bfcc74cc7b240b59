/*
 * Moves the state machine on when a loading open step finishes: TUTORIAL_READY leads to
 * TUTORIAL_START, and any other state to GAME_COUNTDOWN. TUTORIAL_READY is the state the close
 * command sets for tutorials.
 */
using UnityEngine;

public class LoadingOpenFinishedCommand : AbstractCommand 
{
    private GameStateMachine m_gameStateMachine;

	public LoadingOpenFinishedCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

	override protected void Execute (object[] a_data)
	{
        if(m_gameStateMachine.CurrentState == GameState.TUTORIAL_READY)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_START);    
        }
        else
        {
            m_gameStateMachine.ChangeState(GameState.GAME_COUNTDOWN);
        }
	}
}
