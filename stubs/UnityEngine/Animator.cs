// Stand-in for the Unity engine's Animator (the engine is not here): no animation is played, so the parameters set on it
// change nothing (and no animation events come). Names hash to ids with CRC-32, as Unity's StringToHash.
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Drives animations through named parameters.
	/// </summary>
	public class Animator : Behaviour
	{
		public static int StringToHash(string a_name)
		{
			return (int)Crc32.Compute(Encoding.UTF8.GetBytes(a_name));
		}

		public void SetTrigger(int a_id)
		{
		}

		public void SetBool(int a_id, bool a_value)
		{
		}

		public void Rebind()
		{
		}
	}
}
