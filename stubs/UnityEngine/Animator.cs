// Stand-in for the Unity engine's Animator (the engine is not here): no animation is played (so no animation events
// either); it records the parameters set on it: a trigger stays set, Rebind clears them all. Names hash to ids with
// CRC-32, as Unity's StringToHash.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Drives animations through named parameters.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<int, bool> m_parameters = new Dictionary<int, bool>();

		public static int StringToHash(string a_name)
		{
			return (int)Crc32.Compute(Encoding.UTF8.GetBytes(a_name));
		}

		public void SetTrigger(int a_id)
		{
			m_parameters[a_id] = true;
		}

		public void SetBool(int a_id, bool a_value)
		{
			m_parameters[a_id] = a_value;
		}

		/// <summary>
		/// True for a set bool or a trigger set since the last Rebind.
		/// </summary>
		public bool GetBool(int a_id)
		{
			return m_parameters.TryGetValue(a_id, out bool t_value) && t_value;
		}

		public void Rebind()
		{
			m_parameters.Clear();
		}
	}
}
