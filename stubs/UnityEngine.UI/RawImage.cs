// Stand-in for the engine's UI RawImage (the engine is not here): an image component; nothing is drawn.
namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
	}
}
