using UnityEngine;

/// <summary>
/// Camera of the run: follows the vehicle along x until the run is complete, then holds on the finish.
/// </summary>
public class CameraManager : MonoBehaviour
{
	[SerializeField]
	private VehicleManager m_vehicleManager;

	private bool m_isRunComplete;

	private void OnEnable()
	{
		m_isRunComplete = false;
	}

	/// <summary>
	/// Frames the finish once the run is complete.
	/// </summary>
	public void SetRunComplete()
	{
		m_isRunComplete = true;
	}

	private void LateUpdate()
	{
		if (m_isRunComplete)
		{
			return;
		}

		Vector3 t_position = transform.position;
		transform.position = new Vector3(m_vehicleManager.transform.position.x, t_position.y, t_position.z);
	}
}
