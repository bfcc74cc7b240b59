/*
 * Leaves the result screen by switching the game state to work-order selection, then logs a
 * results-screen analytics event and a screen change and turns ad audio back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaveDeliverySuccessCommand : AbstractCommand 
{
	private TutorialManager    m_tutorialManager;
	private GameStateMachine   m_gameStateMachine;
	private GameConfigService  m_gameConfigService;
	private BoosterManager m_powerupManager;
	private RunTimer           m_runTimer;
	private GamePlayManager    m_gamePlayManager;
	private MessageService m_messageService;
    private StackManager       m_stackManager;
    private VehicleManager     m_vehicleManager;


    public LeaveDeliverySuccessCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) 
		: base (a_targetMessage, a_dependancyContainer)
	{
		m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine> ();
		m_gameConfigService = a_dependancyContainer.Get<GameConfigService> ();
		m_powerupManager = a_dependancyContainer.Get<BoosterManager> ();
		m_runTimer = a_dependancyContainer.Get<RunTimer> ();
		m_gamePlayManager = a_dependancyContainer.Get<GamePlayManager> ();
		m_messageService = a_dependancyContainer.Get<MessageService> ();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_vehicleManager = a_dependancyContainer.Get<VehicleManager>();
    }


	override protected void Execute (object[] a_data)
	{
                m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);

        // The share value is the lowercased text of IsShareAttempt, so bool.ToString's "True" or
        // "False" is logged as "true" or "false".
        Dictionary<string, object> returnStateParameters = new Dictionary<string, object>();

        returnStateParameters.Add("share", AnalyticsHelper.IsShareAttempt.ToString().ToLower());
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.SCREEN_RESULTS, returnStateParameters);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.CONTINUE);
		// Reset only after logging, so the next results event reports false unless something sets
		// the flag again.
		AnalyticsHelper.IsShareAttempt = false;

        // The ad commands in this document send false before requesting an ad and true once it
        // ends; this send restores the on state.
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
    }

}
