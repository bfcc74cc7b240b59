using UnityEngine;

/// <summary>
/// HUD counter of the distance left to the finish.
/// </summary>
public class DistanceCounter : MonoBehaviour
{
	/// <summary>
	/// The end of the run.
	/// </summary>
	public Vector3 TargetPosition { get; set; }
}
