/*
 * Shows, pauses and hides the tutorial intro and outro animation panels in response to bus
 * messages, and reports when each one finishes. When a panel raises its finished event, the
 * mediator waits for the end of the frame, then sends the matching completion message and hides
 * both panels. Both panels start hidden from Start. A skip also hides both, but sends no
 * completion message.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialAnimationMediator : MonoBehaviour
{
	[SerializeField]
	private IntroAnimationPanel m_introAnimationPanel;
	[SerializeField]
	private OutroAnimationPanel m_outroAnimationPanel;

	private MessageService m_messageService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();

		m_messageService.Subscribe("SHOW_TUTORIAL_INTRO", ShowPanelHandler);
		m_messageService.Subscribe("SHOW_TUTORIAL_OUTRO", ShowPanelHandler);
		m_messageService.Subscribe("PAUSE_TUTORIAL_ANIMATION", PauseResumeTutorialAnimation);
		m_messageService.Subscribe("RESUME_TUTORIAL_ANIMATION", PauseResumeTutorialAnimation);
		m_messageService.Subscribe("SKIP_TUTORIAL_ANIMATION", SkipTutorialAnimation);
	}

	private void Start()
	{
		HidePanel();
	}

	private void OnEnable()
	{
		m_introAnimationPanel.OnIntroAnimationFinished += OnIntroAnimationFinished;
		m_outroAnimationPanel.OnOutroAnimationFinished += OnOutroAnimationFinished;
	}

	private void OnDisable()
	{
		m_introAnimationPanel.OnIntroAnimationFinished -= OnIntroAnimationFinished;
		m_outroAnimationPanel.OnOutroAnimationFinished -= OnOutroAnimationFinished;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SHOW_TUTORIAL_INTRO", ShowPanelHandler);
		m_messageService.Unsubscribe("SHOW_TUTORIAL_OUTRO", ShowPanelHandler);
		m_messageService.Unsubscribe("PAUSE_TUTORIAL_ANIMATION", PauseResumeTutorialAnimation);
		m_messageService.Unsubscribe("RESUME_TUTORIAL_ANIMATION", PauseResumeTutorialAnimation);
		m_messageService.Unsubscribe("SKIP_TUTORIAL_ANIMATION", SkipTutorialAnimation);
	}

	private void OnIntroAnimationFinished()
	{
		// The hide is deferred through a coroutine rather than done inside the panel's own event
		// callback. StartCoroutine needs this component's GameObject to be active.
		StartCoroutine(WaitTillEndOfFrame(HideIntroAnimationPanel));
	}

	private void OnOutroAnimationFinished()
	{
		StartCoroutine(WaitTillEndOfFrame(HideOutroAnimationPanel));
	}

	/// <summary>
	/// Runs the callback once, after WaitForEndOfFrame in the current frame; a null callback just
	/// ends the coroutine.
	/// </summary>
	private IEnumerator WaitTillEndOfFrame(Action a_callback)
	{
		yield return new WaitForEndOfFrame();
		if (a_callback != null)
		{
			a_callback();
		}
	}

	private void HideIntroAnimationPanel()
	{
		m_messageService.Send("ON_INTRO_ANIMATION_FINISHED");
		HidePanel();
	}

	private void HideOutroAnimationPanel()
	{
		m_messageService.Send("TUTORIAL_ANIMATION_COMPLETE");
		HidePanel();
	}

	/// <summary>
	/// Only INTRO and OUTRO have any effect, and any other TutorialAnimationType leaves both panels
	/// as they are. Showing one panel does not hide the other.
	/// </summary>
	private void ShowPanelHandler(params object[] a_data)
	{
		TutorialAnimationType animationType = (TutorialAnimationType)a_data[0];

		if (animationType == TutorialAnimationType.INTRO)
		{
			m_introAnimationPanel.gameObject.SetActive(true);
		}

		if (animationType == TutorialAnimationType.OUTRO)
		{
			m_outroAnimationPanel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Pause and resume messages both land here, so the message name is not used. Both call the
	/// same PauseResumeAnimation on the panel that the payload type picks.
	/// </summary>
	private void PauseResumeTutorialAnimation(params object[] a_data)
	{
		TutorialAnimationType animationType = (TutorialAnimationType)a_data[0];

		if (animationType == TutorialAnimationType.INTRO)
		{
			m_introAnimationPanel.PauseResumeAnimation();
		}

		if (animationType == TutorialAnimationType.OUTRO)
		{
			m_outroAnimationPanel.PauseResumeAnimation();
		}
	}

	private void SkipTutorialAnimation(params object[] a_data)
	{
		HidePanel();
	}

	private void HidePanel()
	{
		m_outroAnimationPanel.gameObject.SetActive(false);
		m_introAnimationPanel.gameObject.SetActive(false);
	}
}
