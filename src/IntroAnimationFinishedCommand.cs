/// <summary>
/// The tutorial intro animation has finished (ON_INTRO_ANIMATION_FINISHED): the tutorial's order loads.
/// </summary>
public class IntroAnimationFinishedCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public IntroAnimationFinishedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState(GameState.TUTORIAL_LOAD);
	}
}
