using System;

namespace IxvoVia
{
	/// <summary>
	/// Hands the hardware back key to one listener. A press uses the listener up, so it registers again to hear the
	/// next press.
	/// </summary>
	public static class GCBackButtonMessenger
	{
		private static Action s_listener;

		/// <summary>
		/// Makes a_listener the one that hears the next back press.
		/// </summary>
		public static void RegisterListener(Action a_listener)
		{
			s_listener = a_listener;
		}

		/// <summary>
		/// Removes a_listener if it is the registered one; null removes whichever is registered.
		/// </summary>
		public static void DeRegisterListener(Action a_listener)
		{
			if (a_listener == null || s_listener == a_listener)
			{
				s_listener = null;
			}
		}

		/// <summary>
		/// The host calls this when the hardware back key is pressed.
		/// </summary>
		public static void BackButtonPressed()
		{
			Action t_listener = s_listener;
			s_listener = null;
			if (t_listener != null)
			{
				t_listener();
			}
		}
	}
}
