/*
 * Calls BackButtonLogic.ActionBack; a_data is ignored, so this command adds no context to the back
 * action.
 */
using UnityEngine;

public class PressedBackCommand : AbstractCommand 
{
    private BackButtonLogic m_backButtonManager;

    public PressedBackCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
        m_backButtonManager = a_dependancyContainer.Get<BackButtonLogic>();
	}

	override protected void Execute (object[] a_data)
	{
        m_backButtonManager.ActionBack();
	}
}
