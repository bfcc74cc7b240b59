using System;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// A local notification: its text, the deep-link action it carries, when it fires and its ID.
	/// </summary>
	public class DalmeTorNotification
	{
		public string m_title;
		public string m_body;
		public string m_callbackAction;
		public DateTime m_fireDateTime;
		public int m_notificationID;
	}
}
