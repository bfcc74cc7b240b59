using System;
using System.Collections.Generic;

/// <summary>
/// Static registry of the game's services, one instance per type. The boot registers them and
/// components fetch them in Awake.
/// </summary>
public static class ServiceLocator
{
	private static Dictionary<Type, object> s_services = new Dictionary<Type, object>();

	/// <summary>
	/// Registers a_service under its type T, replacing any earlier service of that type.
	/// </summary>
	public static void RegisterService<T>(T a_service) where T : class
	{
		s_services[typeof(T)] = a_service;
	}

	/// <summary>
	/// The service registered under type T, or null when none is.
	/// </summary>
	public static T GetService<T>() where T : class
	{
		object t_service;
		s_services.TryGetValue(typeof(T), out t_service);
		return (T)t_service;
	}

	/// <summary>
	/// Forgets every service, ready for a new boot.
	/// </summary>
	public static void Reset()
	{
		s_services.Clear();
	}
}
