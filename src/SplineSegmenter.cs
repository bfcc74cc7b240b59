using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Samples a spline curve into points about a segment length apart.
/// </summary>
public static class SplineSegmenter
{
	public static List<Vector3> GetCurvePoints(Spline a_spline, int a_curveIndex, float a_segmentsLength)
	{
		return new List<Vector3>();
	}
}
