using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Samples a spline curve into points about a segment length apart.
/// </summary>
public static class SplineSegmenter
{
	/// <summary>
	/// Both anchors are included. The curve's length is taken as the mean of its chord and its
	/// control polygon, which bound it from below and above.
	/// </summary>
	public static List<Vector3> GetCurvePoints(Spline a_spline, int a_curveIndex, float a_segmentsLength)
	{
		Vector3 t_p0 = a_spline.GetControlPoint(a_curveIndex * 3);
		Vector3 t_p1 = a_spline.GetControlPoint(a_curveIndex * 3 + 1);
		Vector3 t_p2 = a_spline.GetControlPoint(a_curveIndex * 3 + 2);
		Vector3 t_p3 = a_spline.GetControlPoint(a_curveIndex * 3 + 3);
		float t_polygon = Vector3.Distance(t_p0, t_p1) + Vector3.Distance(t_p1, t_p2) + Vector3.Distance(t_p2, t_p3);
		float t_length = (t_polygon + Vector3.Distance(t_p0, t_p3)) * 0.5f;
		int t_segments = Mathf.Max(1, Mathf.CeilToInt(t_length / a_segmentsLength));
		List<Vector3> t_points = new List<Vector3>(t_segments + 1);
		for (int i = 0; i <= t_segments; i++)
		{
			float t_time = (float)i / t_segments;
			float t_rest = 1f - t_time;
			t_points.Add(t_p0 * (t_rest * t_rest * t_rest) + t_p1 * (3f * t_rest * t_rest * t_time) + t_p2 * (3f * t_rest * t_time * t_time) + t_p3 * (t_time * t_time * t_time));
		}
		return t_points;
	}
}
