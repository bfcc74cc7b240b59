using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved road spline: its control points and their modes.
/// </summary>
public class SplineData : ScriptableObject
{
	public List<Vector3> controlPoints = new List<Vector3>();
	public List<ControlPointMode> controlPointModes = new List<ControlPointMode>();
}
