/// <summary>
/// The tutorial outro has finished (TUTORIAL_ANIMATION_COMPLETE): the story run is done and the work order board opens.
/// </summary>
public class TutorialAnimationCompleteCommand : AbstractCommand
{
	private TutorialManager m_tutorialManager;
	private GameStateMachine m_gameStateMachine;

	public TutorialAnimationCompleteCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_tutorialManager.SetComplete(TutorialStep.STORY_RUN);
		m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);
	}
}
