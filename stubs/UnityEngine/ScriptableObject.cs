// Stand-in for the Unity engine's ScriptableObject (the engine is not here): a data asset. The host fills the scene's
// one instance of each type from Data/<TypeName>.json.
using System;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// Base of data assets.
	/// </summary>
	public class ScriptableObject : Object
	{
		/// <summary>
		/// Gets Awake and OnEnable, as in Unity.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type a_type)
		{
			ScriptableObject t_instance = (ScriptableObject)Activator.CreateInstance(a_type, true);
			Host.OnCreated(t_instance);
			return t_instance;
		}
	}
}
