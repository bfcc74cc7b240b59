using System;
using System.Collections.Generic;

/// <summary>
/// Holds the scene's managers and data assets, one instance per type, for the commands to Get.
/// </summary>
public class DependencyContainer
{
	private Dictionary<Type, object> m_instances = new Dictionary<Type, object>();

	/// <summary>
	/// Registers a_instance under its own (runtime) type, replacing any earlier one of that type.
	/// </summary>
	public void Register(object a_instance)
	{
		m_instances[a_instance.GetType()] = a_instance;
	}

	/// <summary>
	/// The instance registered under type T, or null when none is.
	/// </summary>
	public T Get<T>() where T : class
	{
		object t_instance;
		m_instances.TryGetValue(typeof(T), out t_instance);
		return (T)t_instance;
	}
}
