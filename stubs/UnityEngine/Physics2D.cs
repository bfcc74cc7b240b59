// Stand-in for the Unity engine's 2D physics: Physics2D, RaycastHit2D, Collider2D, CapsuleCollider2D and Collision2D (the
// engine is not here). Nothing is simulated: a raycast hits nothing (distance 0), colliders only hold their data, and a
// collision or trigger happens when the host calls the component's Unity message (Host.SendMessage) with a Collision2D
// or Collider2D it made.
namespace UnityEngine
{
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 a_origin, Vector2 a_direction, float a_distance, int a_layerMask)
		{
			return new RaycastHit2D();
		}
	}

	/// <summary>
	/// What a raycast hit.
	/// </summary>
	public struct RaycastHit2D
	{
		public float distance { get; }
	}

	/// <summary>
	/// A 2D collision shape.
	/// </summary>
	public class Collider2D : Behaviour
	{
	}

	/// <summary>
	/// A capsule-shaped 2D collider.
	/// </summary>
	public sealed class CapsuleCollider2D : Collider2D
	{
		public Vector2 size { get; set; }
	}

	/// <summary>
	/// A contact between two 2D colliders, seen from one of them.
	/// </summary>
	public class Collision2D
	{
		public Collision2D(GameObject a_gameObject)
		{
			gameObject = a_gameObject;
		}

		/// <summary>
		/// The other object in the contact.
		/// </summary>
		public GameObject gameObject { get; }
	}
}
