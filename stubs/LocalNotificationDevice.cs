// Stand-in for the phone's local-notification service (there is no device here): scheduled notifications are kept by
// ID until cancelled, and printed; a tap on one (a test's call) opens the app's next start with its action.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotificationDevice
{
	/// <summary>
	/// What the device would show, and when.
	/// </summary>
	public class Notification
	{
		public string Title;
		public string Body;
		public string Action;
		public DateTime FireTime;
	}

	/// <summary>
	/// The notifications waiting to fire, by ID.
	/// </summary>
	public static readonly Dictionary<int, Notification> Pending = new Dictionary<int, Notification>();

	/// <summary>
	/// Replaces any pending notification with the same ID.
	/// </summary>
	public static void Schedule(int a_id, string a_title, string a_body, string a_action, DateTime a_fireTime)
	{
		Pending[a_id] = new Notification { Title = a_title, Body = a_body, Action = a_action, FireTime = a_fireTime };
		Debug.Log("LocalNotification: scheduled " + a_id + " at " + a_fireTime + ": \"" + a_title + "\" \"" + a_body + "\" (" + a_action + ")");
	}

	/// <summary>
	/// The action of the tapped notification that opens the app's next start, or null for a plain start.
	/// </summary>
	public static string OpenedAction;

	/// <summary>
	/// A tap on a pending notification: it leaves the device, and the app opens with its action.
	/// </summary>
	public static void Tap(int a_id)
	{
		OpenedAction = Pending[a_id].Action;
		Pending.Remove(a_id);
	}

	/// <summary>
	/// What a start of the app is opened with; the next start is a plain one.
	/// </summary>
	public static string TakeOpenedAction()
	{
		string t_action = OpenedAction;
		OpenedAction = null;
		return t_action;
	}

	public static void Cancel(int a_id)
	{
		if (Pending.Remove(a_id))
		{
			Debug.Log("LocalNotification: cancelled " + a_id);
		}
	}
}
