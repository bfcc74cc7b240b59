// Stand-in for the engine's UI Button (the engine is not here): a press is onClick.Invoke(), which calls the listeners in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		/// <summary>
		/// The listeners of a button press.
		/// </summary>
		public class ButtonClickedEvent
		{
			private List<Action> m_listeners = new List<Action>();

			public void AddListener(Action a_listener)
			{
				m_listeners.Add(a_listener);
			}

			public void Invoke()
			{
				// Over a copy, so a listener may add or remove listeners during the press.
				foreach (Action t_listener in m_listeners.ToArray())
				{
					t_listener();
				}
			}
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}
}
