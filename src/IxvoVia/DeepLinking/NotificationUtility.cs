using System;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Helpers for local notifications.
	/// </summary>
	public static class NotificationUtility
	{
		private const int EARLIEST_HOUR = 9;
		private const int LATEST_HOUR = 21;

		/// <summary>
		/// Moves a fire time outside EARLIEST_HOUR..LATEST_HOUR to the next EARLIEST_HOUR: 03:00 gives 09:00 the same
		/// day, 22:00 gives 09:00 the next day.
		/// </summary>
		public static DateTime ChangeFireTimeIfNotInAcceptableHours(DateTime a_fireTime)
		{
			if (a_fireTime.Hour < EARLIEST_HOUR)
			{
				return a_fireTime.Date.AddHours(EARLIEST_HOUR);
			}
			if (a_fireTime.Hour >= LATEST_HOUR)
			{
				return a_fireTime.Date.AddDays(1).AddHours(EARLIEST_HOUR);
			}
			return a_fireTime;
		}
	}
}
