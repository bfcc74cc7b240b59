using System;
using UnityEngine;

/// <summary>
/// A decorative sprite on a ProceduralPlatform: where it sits against the half extents, its
/// rotation, its texture rect and its size on a platform of the environment's default size.
/// </summary>
[Serializable]
public class SpriteEnvironmentData
{
	public Vector3 PlacementOffset;
	public float Rotation;
	public Rect UVRect;
	public Vector2 Dimensions;

	/// <summary>
	/// Size of the sprite on a platform scaled by a_scale against its default size: it follows the
	/// smaller of the two scales, so it keeps its shape.
	/// </summary>
	public Vector2 CalculateDimensions(Vector2 a_scale)
	{
		float t_scale = a_scale.x < a_scale.y ? a_scale.x : a_scale.y;
		return new Vector2(Dimensions.x * t_scale, Dimensions.y * t_scale);
	}

	/// <summary>
	/// Rect of the sprite's quad, centred on a_offset.
	/// </summary>
	public Rect GetRect(Vector3 a_offset, Vector2 a_dimensions)
	{
		return new Rect(a_offset.x - a_dimensions.x * 0.5f, a_offset.y - a_dimensions.y * 0.5f, a_dimensions.x, a_dimensions.y);
	}
}
