using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editable Bezier road spline. Curve i uses control points 3i to 3i+3, so neighbouring curves share
/// their anchor. There is one mode per anchor; it binds the two handles around that anchor.
/// </summary>
public class Spline
{
	private const float c_standardCurveStep = 1f;

	public List<Vector3> controlPoints;
	public List<ControlPointMode> controlPointModes;

	/// <summary>
	/// Works on copies of the given lists. Without them the spline is a single anchor at the origin.
	/// </summary>
	public Spline(List<Vector3> a_controlPoints, List<ControlPointMode> a_controlPointModes)
	{
		controlPoints = a_controlPoints != null ? new List<Vector3>(a_controlPoints) : new List<Vector3> { Vector3.zero };
		controlPointModes = a_controlPointModes != null ? new List<ControlPointMode>(a_controlPointModes) : new List<ControlPointMode> { ControlPointMode.FREE };
	}

	public int GetCurveCount()
	{
		return (controlPoints.Count - 1) / 3;
	}

	/// <summary>
	/// The three points of a default curve to insert at a_index: a straight, level piece three units
	/// long from the anchor of curve a_index.
	/// </summary>
	public Vector3[] StandarCurve(int a_index)
	{
		Vector3 t_anchor = controlPoints[a_index * 3];
		return new Vector3[]
		{
			t_anchor + Vector3.right * c_standardCurveStep,
			t_anchor + Vector3.right * (c_standardCurveStep * 2),
			t_anchor + Vector3.right * (c_standardCurveStep * 3)
		};
	}

	/// <summary>
	/// Inserts a curve's three new points after the anchor of curve a_index; the curves that followed
	/// move by the new curve's span, so they start at its end.
	/// </summary>
	public void InsertCurve(int a_index, Vector3[] a_controlPoints)
	{
		int t_anchor = a_index * 3;
		Vector3 t_span = a_controlPoints[2] - controlPoints[t_anchor];
		for (int i = t_anchor + 1; i < controlPoints.Count; i++)
		{
			controlPoints[i] += t_span;
		}
		controlPoints.InsertRange(t_anchor + 1, a_controlPoints);
		controlPointModes.Insert(a_index + 1, ControlPointMode.FREE);
	}

	/// <summary>
	/// Removes curve a_index; the curves that followed move back by its span, so they start at its
	/// first anchor.
	/// </summary>
	public void DeleteCurve(int a_index)
	{
		int t_anchor = a_index * 3;
		Vector3 t_span = controlPoints[t_anchor + 3] - controlPoints[t_anchor];
		controlPoints.RemoveRange(t_anchor + 1, 3);
		controlPointModes.RemoveAt(a_index + 1);
		for (int i = t_anchor + 1; i < controlPoints.Count; i++)
		{
			controlPoints[i] -= t_span;
		}
	}

	/// <summary>
	/// Moves every curve from a_index on by a_offset, its first anchor included.
	/// </summary>
	public void UpdateFollowingCurves(int a_index, Vector2 a_offset)
	{
		for (int i = a_index * 3; i < controlPoints.Count; i++)
		{
			controlPoints[i] += (Vector3)a_offset;
		}
	}

	public Vector3 GetControlPoint(int a_index)
	{
		return controlPoints[a_index];
	}

	/// <summary>
	/// An anchor takes its two handles along; a handle then has the mode of its anchor applied to
	/// the opposite handle.
	/// </summary>
	public void SetControlPoint(int a_index, Vector3 a_point)
	{
		if (a_index % 3 == 0)
		{
			Vector3 t_delta = a_point - controlPoints[a_index];
			if (a_index > 0)
			{
				controlPoints[a_index - 1] += t_delta;
			}
			if (a_index + 1 < controlPoints.Count)
			{
				controlPoints[a_index + 1] += t_delta;
			}
		}
		controlPoints[a_index] = a_point;
		EnforceMode(a_index);
	}

	public ControlPointMode GetControlPointMode(int a_index)
	{
		return controlPointModes[(a_index + 1) / 3];
	}

	public void SetControlPointMode(int a_index, ControlPointMode a_mode)
	{
		controlPointModes[(a_index + 1) / 3] = a_mode;
		EnforceMode(a_index);
	}

	/// <summary>
	/// The curve a_controlPointIndex belongs to; an anchor counts with the curve it starts, the last
	/// one with the last curve.
	/// </summary>
	public int GetCurveIndex(int a_controlPointIndex)
	{
		return (int)Mathf.Clamp(a_controlPointIndex / 3, 0, GetCurveCount() - 1);
	}

	/// <summary>
	/// The handle across the anchor that a mode other than FREE moves with a_controlPointIndex.
	/// </summary>
	public int GetEnforcedControlPointIndex(int a_controlPointIndex)
	{
		int t_middle = GetMiddleControlPointIndex(a_controlPointIndex);
		return a_controlPointIndex <= t_middle ? t_middle + 1 : t_middle - 1;
	}

	/// <summary>
	/// The handle that the mode keeps in place: a_controlPointIndex itself for a handle, the handle
	/// before it (on the other curve) for an anchor.
	/// </summary>
	public int GetFixedControlPointIndex(int a_controlPointIndex)
	{
		int t_middle = GetMiddleControlPointIndex(a_controlPointIndex);
		return a_controlPointIndex <= t_middle ? t_middle - 1 : t_middle + 1;
	}

	/// <summary>
	/// The anchor that the handle a_controlPointIndex belongs to.
	/// </summary>
	public int GetMiddleControlPointIndex(int a_controlPointIndex)
	{
		return (a_controlPointIndex + 1) / 3 * 3;
	}

	/// <summary>
	/// The first and last anchors have one handle only, so their mode binds nothing.
	/// </summary>
	private void EnforceMode(int a_index)
	{
		int t_middle = GetMiddleControlPointIndex(a_index);
		if (GetControlPointMode(a_index) == ControlPointMode.FREE || t_middle == 0 || t_middle == controlPoints.Count - 1)
		{
			return;
		}
		int t_fixed = GetFixedControlPointIndex(a_index);
		int t_enforced = GetEnforcedControlPointIndex(a_index);
		Vector3 t_tangent = controlPoints[t_middle] - controlPoints[t_fixed];
		if (GetControlPointMode(a_index) == ControlPointMode.ALIGNED)
		{
			t_tangent = t_tangent.normalized * Vector3.Distance(controlPoints[t_middle], controlPoints[t_enforced]);
		}
		controlPoints[t_enforced] = controlPoints[t_middle] + t_tangent;
	}
}
