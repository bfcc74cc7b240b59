// Stand-in for the Unity engine's Resources and TextAsset (the engine is not here): an asset is looked up by name in the
// host's data folder. A ScriptableObject type's name gives the scene's one instance of it, filled from
// Data/<TypeName>.json (see Host.Load); a TextAsset is the text of Data/<name>.json.
using System.IO;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// A text file shipped with the game.
	/// </summary>
	public class TextAsset : Object
	{
		public TextAsset(string a_text)
		{
			text = a_text;
		}

		public string text { get; }
	}

	public static class Resources
	{
		/// <summary>
		/// Null when there is no such asset.
		/// </summary>
		public static T Load<T>(string a_path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset))
			{
				return Host.Resolve(a_path, typeof(T)) as T;
			}
			string t_file = Path.Combine(Host.DataFolder, a_path + ".json");
			return File.Exists(t_file) ? new TextAsset(File.ReadAllText(t_file)) as T : null;
		}
	}
}
