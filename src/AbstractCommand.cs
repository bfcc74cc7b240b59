/// <summary>
/// Base of the game's commands: a command subscribes to its target message and runs Execute with
/// the message's data each time that message is sent.
/// </summary>
public abstract class AbstractCommand
{
	protected MessageService m_messageService;
	protected DependencyContainer m_dependancyContainer;

	public AbstractCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
	{
		m_dependancyContainer = a_dependancyContainer;
		m_messageService = a_dependancyContainer.Get<MessageService>();
		m_messageService.Subscribe(a_targetMessage, Execute);
	}

	protected abstract void Execute(object[] a_data);
}
