// Stand-in for the Unity engine's PlayerPrefs (the engine is not here): keys kept in memory and written by Save, as JSON,
// to PlayerPrefs.json in Application.persistentDataPath, from where they are read back at start and on Host.Reset (a
// process that ends there without Save loses its unsaved keys, as one killed does).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> s_ints = new Dictionary<string, int>();

		static PlayerPrefs()
		{
			Reload();
		}

		public static void SetInt(string a_key, int a_value)
		{
			s_ints[a_key] = a_value;
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_ints, Formatting.Indented));
		}

		public static int GetInt(string a_key, int a_defaultValue)
		{
			return s_ints.TryGetValue(a_key, out int t_value) ? t_value : a_defaultValue;
		}

		internal static void Reload()
		{
			s_ints = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
		}

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
	}
}
