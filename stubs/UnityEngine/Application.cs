// Stand-in for the Unity engine's Application and RuntimePlatform (the engine is not here): the game runs as an Android
// player, not in the editor; persistentDataPath is a folder the host sets; there is no browser, so OpenURL records the
// URL in Host.OpenedUrls and prints it; Quit prints that the player would quit.
using System;
using System.IO;
using StandInHost;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// The folder exists, as on a device.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
		}

		public static void OpenURL(string a_url)
		{
			Host.OpenedUrls.Add(a_url);
			Console.WriteLine("OpenURL: " + a_url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit: the player would close now");
		}
	}

	/// <summary>
	/// The platform the player runs on (Unity's numbers).
	/// </summary>
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}
}
