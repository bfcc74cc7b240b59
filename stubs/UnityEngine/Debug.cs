// Stand-in for the Unity engine's Debug (the engine is not here): log lines go to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object a_message)
		{
			Console.WriteLine(a_message);
		}

		public static void LogFormat(string a_format, params object[] a_args)
		{
			Console.WriteLine(a_format, a_args);
		}

		public static void LogWarning(object a_message)
		{
			Console.WriteLine("Warning: " + a_message);
		}

		public static void LogError(object a_message)
		{
			Console.WriteLine("Error: " + a_message);
		}

		public static void LogException(Exception a_exception)
		{
			Console.WriteLine("Exception: " + a_exception);
		}
	}
}
