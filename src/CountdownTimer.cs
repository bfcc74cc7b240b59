using UnityEngine;

/// <summary>
/// The countdown before a run: Begin counts m_seconds down, then the run starts (GAME_PLAY).
/// </summary>
public class CountdownTimer : MonoBehaviour
{
	[SerializeField]
	private GameStateMachine m_gameStateMachine;

	[SerializeField]
	private float m_seconds = 3f;

	public float RemainingSeconds { get; private set; }

	public void Begin()
	{
		RemainingSeconds = m_seconds;
	}

	private void Update()
	{
		if (RemainingSeconds <= 0f)
		{
			return;
		}

		RemainingSeconds -= Time.deltaTime;
		if (RemainingSeconds <= 0f)
		{
			m_gameStateMachine.ChangeState(GameState.GAME_PLAY);
		}
	}
}
