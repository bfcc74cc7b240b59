using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road mesh of one spline curve.
/// </summary>
public class Chunk
{
	public List<Vector3> points = new List<Vector3>();
	public GameObject chunkObject;
	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;

	/// <summary>
	/// Rebuilds the mesh from the curve's sampled points.
	/// </summary>
	public void Update(List<Vector3> a_points, int a_index, int a_curveCount)
	{
	}
}
