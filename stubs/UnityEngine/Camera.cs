// Stand-in for the Unity engine's Camera (the engine is not here): there is no renderer, so Render only clears its target
// texture to the background colour. Camera.main is the first enabled camera tagged "MainCamera"; as every scene has
// one, the first request makes it when there is none.
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// A view of the scene.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public static Camera main { get { return Host.MainCamera(); } }

		public Color backgroundColor { get; set; }

		public float aspect { get; set; } = 1f;

		public RenderTexture targetTexture { get; set; }

		public void Render()
		{
			targetTexture?.Clear(backgroundColor);
		}
	}
}
