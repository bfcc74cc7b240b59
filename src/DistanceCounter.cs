using TMPro;
using UnityEngine;

/// <summary>
/// HUD counter of the distance left to the finish, in whole metres.
/// </summary>
public class DistanceCounter : MonoBehaviour
{
	[SerializeField]
	private VehicleManager m_vehicleManager;

	[SerializeField]
	private TextMeshProUGUI m_distanceText;

	/// <summary>
	/// The end of the run.
	/// </summary>
	public Vector3 TargetPosition { get; set; }

	private void Update()
	{
		float t_distance = TargetPosition.x - m_vehicleManager.transform.position.x;
		m_distanceText.text = Mathf.Max(0, (int)t_distance) + "m";
	}
}
