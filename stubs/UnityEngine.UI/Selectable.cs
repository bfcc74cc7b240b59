// Stand-in for the engine's UI Selectable (the engine is not here): a UI control that can be made non-interactable.
namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}
}
