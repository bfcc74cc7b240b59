// Stand-in for the Unity engine's art assets Material, Sprite and PhysicsMaterial2D (the engine is not here): blank
// placeholders that only carry a name.
namespace UnityEngine
{
	/// <summary>
	/// How a surface is drawn.
	/// </summary>
	public class Material : Object
	{
	}

	/// <summary>
	/// A 2D image.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// Friction and bounce of a 2D collider.
	/// </summary>
	public class PhysicsMaterial2D : Object
	{
	}
}
