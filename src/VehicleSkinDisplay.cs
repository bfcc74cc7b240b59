using UnityEngine;

/// <summary>
/// Applies a CosmeticConfig to a vehicle model, optionally on a render layer, and shows or hides
/// its trail.
/// </summary>
public class VehicleSkinDisplay : MonoBehaviour
{
	[SerializeField]
	private GameObject m_trail;

	public void ReskinVehicle(CosmeticConfig a_config, int a_renderLayer = 0)
	{
	}

	public void SetTrailState(bool a_state)
	{
		m_trail.SetActive(a_state);
	}

	public void ShowTrail()
	{
		SetTrailState(true);
	}
}
