using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editable Bezier road spline. Curve i uses control points 3i to 3i+3, so neighbouring curves share
/// their anchor.
/// </summary>
public class Spline
{
	public List<Vector3> controlPoints;
	public List<ControlPointMode> controlPointModes;

	/// <summary>
	/// Keeps the given lists. Without them the spline is a single anchor at the origin.
	/// </summary>
	public Spline(List<Vector3> a_controlPoints, List<ControlPointMode> a_controlPointModes)
	{
		controlPoints = a_controlPoints ?? new List<Vector3> { Vector3.zero };
		controlPointModes = a_controlPointModes ?? new List<ControlPointMode> { ControlPointMode.FREE };
	}

	public int GetCurveCount()
	{
		return 0;
	}

	/// <summary>
	/// The three points of a default curve to insert at a_index.
	/// </summary>
	public Vector3[] StandarCurve(int a_index)
	{
		return new Vector3[3];
	}

	/// <summary>
	/// Inserts a curve's three new points after the anchor of curve a_index.
	/// </summary>
	public void InsertCurve(int a_index, Vector3[] a_controlPoints)
	{
	}

	public void DeleteCurve(int a_index)
	{
	}

	/// <summary>
	/// Moves every curve from a_index on by a_offset.
	/// </summary>
	public void UpdateFollowingCurves(int a_index, Vector2 a_offset)
	{
	}

	public Vector3 GetControlPoint(int a_index)
	{
		return Vector3.zero;
	}

	public void SetControlPoint(int a_index, Vector3 a_point)
	{
	}

	public ControlPointMode GetControlPointMode(int a_index)
	{
		return ControlPointMode.FREE;
	}

	public void SetControlPointMode(int a_index, ControlPointMode a_mode)
	{
	}

	public int GetCurveIndex(int a_controlPointIndex)
	{
		return 0;
	}

	/// <summary>
	/// The handle across the anchor that a mode other than FREE moves with a_controlPointIndex.
	/// </summary>
	public int GetEnforcedControlPointIndex(int a_controlPointIndex)
	{
		return 0;
	}

	/// <summary>
	/// A point of the other curve that shares the anchor a_controlPointIndex.
	/// </summary>
	public int GetFixedControlPointIndex(int a_controlPointIndex)
	{
		return 0;
	}

	/// <summary>
	/// The anchor that the handle a_controlPointIndex belongs to.
	/// </summary>
	public int GetMiddleControlPointIndex(int a_controlPointIndex)
	{
		return 0;
	}
}
