using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's message bus: handlers subscribe to a message name and every Send of that name calls
/// them in subscription order with the sent data. Commands also run their coroutines on it.
/// </summary>
public class MessageService : MonoBehaviour
{
	private Dictionary<string, List<MessageHandler>> m_handlers = new Dictionary<string, List<MessageHandler>>();

	public void Subscribe(string a_message, MessageHandler a_handler)
	{
		List<MessageHandler> t_handlers;
		if (!m_handlers.TryGetValue(a_message, out t_handlers))
		{
			t_handlers = new List<MessageHandler>();
			m_handlers.Add(a_message, t_handlers);
		}
		t_handlers.Add(a_handler);
	}

	/// <summary>
	/// Removes a handler that Subscribe added for the message, so a destroyed subscriber is no longer called.
	/// </summary>
	public void Unsubscribe(string a_message, MessageHandler a_handler)
	{
		List<MessageHandler> t_handlers;
		if (m_handlers.TryGetValue(a_message, out t_handlers))
		{
			t_handlers.Remove(a_handler);
		}
	}

	public void Send(string a_message, params object[] a_data)
	{
		List<MessageHandler> t_handlers;
		if (!m_handlers.TryGetValue(a_message, out t_handlers))
		{
			return;
		}
		// Runs over a copy, so a handler may subscribe during the send; it hears the next send.
		foreach (MessageHandler t_handler in t_handlers.ToArray())
		{
			t_handler(a_data);
		}
	}
}
