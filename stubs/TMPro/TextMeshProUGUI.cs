// Stand-in for the text plugin's UI text component (the plugin is not here): holds its text; nothing is drawn.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Behaviour
	{
		public string text { get; set; }
	}
}
