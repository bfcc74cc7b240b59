// Stand-in for the Unity engine's Behaviour (the engine is not here): a component that can be enabled and disabled,
// getting OnEnable/OnDisable from the host as Unity sends them.
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// A component with an enabled flag.
	/// </summary>
	public class Behaviour : Component
	{
		private bool m_enabled = true;
		internal bool m_enableSent;
		internal bool m_started;

		public bool enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				if (value != m_enabled)
				{
					m_enabled = value;
					Host.OnEnabledChanged(this);
				}
			}
		}
	}
}
