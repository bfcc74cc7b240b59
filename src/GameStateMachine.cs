using System;
using UnityEngine;

/// <summary>
/// Holds the current GameState. The coordinators listen to StateChange and do each state's work.
/// </summary>
public class GameStateMachine : MonoBehaviour
{
	/// <summary>
	/// Raised on every ChangeState with the new state.
	/// </summary>
	public event Action<GameState> StateChange;

	public GameState CurrentState { get; private set; }

	/// <summary>
	/// Sets the state, then raises StateChange whatever sendMessage says: the coordinators do the
	/// work of the states that are entered with false (the first state, pause, run complete,
	/// summary). Nothing in the game receives a message for a state change, so sendMessage has no
	/// effect of its own.
	/// </summary>
	public void ChangeState(GameState a_state, bool sendMessage = true)
	{
		CurrentState = a_state;

		if (StateChange != null)
		{
			StateChange(a_state);
		}
	}
}
