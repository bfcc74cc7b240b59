using UnityEngine;

/// <summary>
/// Camera of the run.
/// </summary>
public class CameraManager : MonoBehaviour
{
	/// <summary>
	/// Frames the finish once the run is complete.
	/// </summary>
	public void SetRunComplete()
	{
	}
}
