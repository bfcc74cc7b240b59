using System;
using UnityEngine;

/// <summary>
/// A decorative sprite on a ProceduralPlatform: where it sits against the half extents, its
/// rotation and its texture rect.
/// </summary>
[Serializable]
public class SpriteEnvironmentData
{
	public Vector3 PlacementOffset;
	public float Rotation;
	public Rect UVRect;

	/// <summary>
	/// Size of the sprite on a platform scaled by a_scale against its default size.
	/// </summary>
	public Vector2 CalculateDimensions(Vector2 a_scale)
	{
		return Vector2.zero;
	}

	/// <summary>
	/// Rect of the sprite's quad, placed at a_offset.
	/// </summary>
	public Rect GetRect(Vector3 a_offset, Vector2 a_dimensions)
	{
		return new Rect();
	}
}
