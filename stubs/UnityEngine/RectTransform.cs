// Stand-in for the Unity engine's RectTransform (the engine is not here): a UI Transform with a size.
namespace UnityEngine
{
	/// <summary>
	/// Transform of a UI element.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
