/*
 * Reskins a vehicle display whenever cosmetics are previewed or applied, drawing it on a
 * serialized render layer. ShowTrail lets other code show the vehicle's trail.
 */
using UnityEngine;

public class VehicleSkinMediator : MonoBehaviour
{
	[SerializeField]
	private VehicleSkinDisplay m_vehicleSkinDisplay;

	private MessageService m_messageService;

	/// <summary>
	/// Passed with every reskin; each instance can change it in the inspector.
	/// </summary>
	[SerializeField]
	private int m_renderLayer = 18;

	public void ShowTrail()
	{
		m_vehicleSkinDisplay.ShowTrail();
	}

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_messageService.Subscribe("SET_PREVIEW_COSMETICS", ReplaceSkinHandler);
		m_messageService.Subscribe("SET_COSMETICS", ReplaceSkinHandler);
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SET_PREVIEW_COSMETICS", ReplaceSkinHandler);
		m_messageService.Unsubscribe("SET_COSMETICS", ReplaceSkinHandler);
	}

	private void ReplaceSkinHandler(params object[] a_data)
	{
		CosmeticConfig cosmeticConfig = (CosmeticConfig)a_data[0];
		m_vehicleSkinDisplay.ReskinVehicle(cosmeticConfig, m_renderLayer);
	}
}
