/*
 * Routes the device back button to a response chosen by the current game state: a quit
 * confirmation in menus and the tutorial intro or outro, pause or resume during play, and a return
 * to work order selection elsewhere. Top container messages from the message service decide
 * whether the fallback path may act. The popup manager's close event registers the back listener
 * again. Subscriptions made in Awake are removed in OnDestroy, while the back listener and the
 * popup hook follow enable and disable.
 */
using IxvoVia;
using IxvoVia.PopupManager;
using System;
using UnityEngine;

public class BackButtonLogic : MonoBehaviour
{
    [SerializeField]
    private GameStateMachine m_gameStateMachine;

    [SerializeField]
    private PopupConfiguration m_popupConfiguration;

    [SerializeField]
    private TutorialManager m_tutorialManager;

    [SerializeField]
    private LocalisationData m_localisationData;

    private MessageService m_messageService;

    /// <summary>
    /// Gate for ActionBack. It is false until a top container message enables it, and it is forced
    /// false while the top panel is hidden.
    /// </summary>
    private bool m_isBackButtonActive;

    /// <summary>
    /// Last reported top container state. It is kept so that showing the panel again after a hide
    /// restores the same gate.
    /// </summary>
    private SettingsBackState m_settingsBackState;

    /// <summary>
    /// Stops several quit popups from stacking when back is pressed repeatedly. It is cleared only
    /// when the player chooses to stay.
    /// </summary>
    private bool m_quitPopupOpen;

    private void Awake()
    {
        this.m_messageService = ServiceLocator.GetService<MessageService>();
        this.m_messageService.Subscribe("SET_TOP_CONTAINER", new MessageHandler(this.BackStateHandler));
        this.m_messageService.Subscribe("HIDE_TOP_CONTAINER", new MessageHandler(this.HideTopPanelHandler));
        this.m_messageService.Subscribe("SHOW_TOP_CONTAINER", new MessageHandler(this.ShowTopPanelHandler));
    }

    private void OnEnable()
    {
        GCBackButtonMessenger.RegisterListener(new Action(this.OnBackPressed));
        PopUpManager.Instance.PopUpClosed += this.RegisterBackButton;
    }

    private void OnDisable()
    {
        GCBackButtonMessenger.DeRegisterListener(null);
        PopUpManager.Instance.PopUpClosed -= this.RegisterBackButton;
    }

    private void OnDestroy()
    {
        this.m_messageService.Unsubscribe("SET_TOP_CONTAINER", new MessageHandler(this.BackStateHandler));
        this.m_messageService.Unsubscribe("HIDE_TOP_CONTAINER", new MessageHandler(this.HideTopPanelHandler));
        this.m_messageService.Unsubscribe("SHOW_TOP_CONTAINER", new MessageHandler(this.ShowTopPanelHandler));
    }

    private void RegisterBackButton(PopUpConfig a_popUpConfig)
    {
        GCBackButtonMessenger.RegisterListener(new Action(this.OnBackPressed));
    }

    /// <summary>
    /// Registers itself again before acting, as RegisterBackButton does after each popup closes.
    /// The tutorial intro and outro also pause their animation while the quit popup is shown, and
    /// OnStayInApp resumes it. States not listed fall through to ActionBack.
    /// </summary>
    private void OnBackPressed()
    {
        GCBackButtonMessenger.RegisterListener(new Action(this.OnBackPressed));
        switch (this.m_gameStateMachine.CurrentState)
        {
            case GameState.TUTORIAL_INTRO:
                this.ShowQuitAppPopup();
                this.m_messageService.Send("PAUSE_TUTORIAL_ANIMATION", new object[]
                {
                    TutorialAnimationType.INTRO
                });
                break;

            case GameState.TUTORIAL_OUTRO:
                this.ShowQuitAppPopup();
                this.m_messageService.Send("PAUSE_TUTORIAL_ANIMATION", new object[]
                {
                    TutorialAnimationType.OUTRO
                });
                break;

            case GameState.MENU_WORKORDER_SELECT:
                this.ShowQuitAppPopup();
                break;

            case GameState.TUTORIAL_PLAY:
                this.PauseGame();
                break;

            case GameState.GAME_PLAY:
                this.PauseGame();
                break;

            case GameState.GAME_PAUSE:
                this.ResumeGame();
                break;

            case GameState.GAME_FAIL:
                this.ChangeWorkOrderSelectState();
                break;

            case GameState.VIP:
                this.ChangeWorkOrderSelectState();
                break;

            case GameState.VIP_PASS:
                this.m_messageService.Send("VIP_STATE", new object[]
                {
                    Origin.VIP_PASS
                });
                break;
            default:
                ActionBack();
                break;
        }
    }

	/// <summary>
	/// Fallback for unlisted states and also a public entry point; it acts only while the top
	/// container allows back. VIP_PASS reports the VIP state with that origin, anything else asks
	/// for work order selection, and a blocked call only logs a warning.
	/// </summary>
	public void ActionBack()
    {
		if (m_isBackButtonActive) {
			if (m_gameStateMachine.CurrentState == GameState.VIP_PASS) {
				m_messageService.Send ("VIP_STATE", new object[] {
					Origin.VIP_PASS
				});
			} else {
				ChangeWorkOrderSelectState ();
			}
		} else
        {
            Debug.LogWarning("Back button call received but state is false");
        }
    }

    private void SetTutorialAnimatorState(GameState a_gameState)
    {
        if (a_gameState == GameState.TUTORIAL_INTRO)
        {
            this.m_messageService.Send("RESUME_TUTORIAL_ANIMATION", new object[]
            {
                TutorialAnimationType.INTRO
            });
        }
        else if (a_gameState == GameState.TUTORIAL_OUTRO)
        {
            this.m_messageService.Send("RESUME_TUTORIAL_ANIMATION", new object[]
            {
                TutorialAnimationType.OUTRO
            });
        }
    }

    private void ChangeWorkOrderSelectState()
    {
        // During a tutorial retry this returns early, so the work order select message is never
        // sent from here.
        if (this.m_tutorialManager.IsRetryFromTutorial)
        {
            return;
        }
        this.m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE", new object[0]);
    }

    private void BackStateHandler(params object[] a_data)
    {
        // The first payload element must be a SettingsBackState, or the cast throws. SETTINGS
        // disables back and any other value enables it.
        this.m_settingsBackState = (SettingsBackState)a_data[0];
        this.SetBackActive(this.m_settingsBackState != SettingsBackState.SETTINGS);
    }

    private void HideTopPanelHandler(object[] a_data)
    {
        this.SetBackActive(false);
    }

    private void ShowTopPanelHandler(object[] a_data)
    {
        this.SetBackActive(this.m_settingsBackState != SettingsBackState.SETTINGS);
    }

    private void SetBackActive(bool b_value)
    {
        this.m_isBackButtonActive = b_value;
    }

    private void ShowQuitAppPopup()
    {
        if (!this.m_quitPopupOpen)
        {
            // No is bound to staying in the app and Yes to quitting the application.
            this.m_popupConfiguration.AlertPopup(this.m_localisationData.PopupQuitAppTitle, this.m_localisationData.PopupQuitAppDescription, this.m_localisationData.PopupButtonNo, this.m_localisationData.PopupButtonYes, new Action(this.OnStayInApp), new Action(this.QuitApp));
            this.m_quitPopupOpen = true;
        }
    }

    private void OnStayInApp()
    {
        this.m_quitPopupOpen = false;
        this.SetTutorialAnimatorState(this.m_gameStateMachine.CurrentState);
    }

    private void MoveToBackground()
    {
        // Asks the current Android activity to move its task to the back rather than ending the
        // process.
        AndroidJavaClass t_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject t_currentActivity = t_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        t_currentActivity.Call<bool>("moveTaskToBack", new object[]
        {
            true
        });
    }

    private void QuitApp()
    {
        Application.Quit();
    }

    private void PauseGame()
    {
        m_gameStateMachine.ChangeState(GameState.GAME_PAUSE, false);
    }

    private void ResumeGame()
    {
		GameState t_state;
		// A tutorial retry resumes into TUTORIAL_PLAY, otherwise play resumes into GAME_PLAY. The
		// pause panel is hidden before the state changes.
		if (this.m_tutorialManager.IsRetryFromTutorial) {
			t_state = GameState.TUTORIAL_PLAY;
		} else {
			t_state = GameState.GAME_PLAY;
		}
        this.m_messageService.Send("HIDE_PAUSE_PANEL", new object[0]);
        this.m_gameStateMachine.ChangeState(t_state, false);
    }
}
