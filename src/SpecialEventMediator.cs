/*
 * Relays special-event state from the message bus to its display and turns the display's two
 * buttons into popup requests. The timer and progress arrive as ready-made strings and are passed
 * through unchanged, so any formatting belongs to the sender.
 */
using UnityEngine;

public class SpecialEventMediator : MonoBehaviour
{
	[SerializeField]
	private SpecialEventDisplay m_holidayEventDisplay;

	private MessageService m_messageService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_messageService.Subscribe("SET_SPECIAL_EVENT_BUTTON", SetButton);
		m_messageService.Subscribe("UPDATE_SPECIAL_EVENT_TIMER", HolidayEventTimerHandler);
		m_messageService.Subscribe("UPDATE_SPECIAL_EVENT_PROGRESS", HolidayEventProgressHandler);
	}

	private void OnEnable()
	{
		m_holidayEventDisplay.ChallengeButtonPressed += OnChallengePressed;
		m_holidayEventDisplay.ClaimButtonPressed += OnClaimPressed;
	}

	private void OnDisable()
	{
		m_holidayEventDisplay.ChallengeButtonPressed -= OnChallengePressed;
		m_holidayEventDisplay.ClaimButtonPressed -= OnClaimPressed;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SET_SPECIAL_EVENT_BUTTON", SetButton);
		m_messageService.Unsubscribe("UPDATE_SPECIAL_EVENT_TIMER", HolidayEventTimerHandler);
		m_messageService.Unsubscribe("UPDATE_SPECIAL_EVENT_PROGRESS", HolidayEventProgressHandler);
	}

	private void SetButton(params object[] a_data)
	{
		// The payload order is fixed: index 0 is the challenge-active flag and index 1 the
		// challenge-completed flag. Both must be boxed bools or the cast throws.
		bool isChallengeActive = (bool)a_data[0];
		bool isChallengeCompleted = (bool)a_data[1];
		m_holidayEventDisplay.SetButton(isChallengeActive, isChallengeCompleted);
	}

	/// <summary>
	/// Reads only the first payload element, which must be a string; an empty payload throws before
	/// the display is touched.
	/// </summary>
	private void HolidayEventTimerHandler(params object[] a_data)
	{
		string hoursMins = (string)a_data[0];
		m_holidayEventDisplay.UpdateTimer(hoursMins);
	}

	private void HolidayEventProgressHandler(params object[] a_data)
	{
		string progress = (string)a_data[0];
		m_holidayEventDisplay.UpdateProgress(progress);
	}

	/// <summary>
	/// Both buttons open the same popup, and the bool tells the receiver which one was used: false
	/// here for the challenge button, true from OnClaimPressed.
	/// </summary>
	private void OnChallengePressed()
	{
		m_messageService.Send("SHOW_SPECIAL_EVENT_POPUP", false);
	}

	private void OnClaimPressed()
	{
		m_messageService.Send("SHOW_SPECIAL_EVENT_POPUP", true);
	}
}
