using UnityEngine;

/// <summary>
/// Applies a CosmeticConfig to a vehicle model, optionally on a render layer, and shows or hides
/// its trail. An empty slot shows its default part.
/// </summary>
public class VehicleSkinDisplay : MonoBehaviour
{
	[SerializeField]
	private CosmeticsUILibrary m_cosmeticsUILibrary;
	[SerializeField]
	private SpriteRenderer m_wheel;
	[SerializeField]
	private SpriteRenderer m_skin;
	[SerializeField]
	private SpriteRenderer m_topper;
	[SerializeField]
	private SpriteRenderer m_trail;
	[SerializeField]
	private SpriteRenderer m_arial;
	[SerializeField]
	private SpriteRenderer m_cabin;

	/// <summary>
	/// Layer 0 leaves the parts on the layers they have.
	/// </summary>
	public void ReskinVehicle(CosmeticConfig a_config, int a_renderLayer = 0)
	{
		SpriteRenderer[] t_parts = { m_wheel, m_skin, m_topper, m_trail, m_arial, m_cabin };
		CosmeticType[] t_types = { CosmeticType.WHEELS, CosmeticType.SKIN, CosmeticType.TOPPER, CosmeticType.TRAIL, CosmeticType.ARIAL, CosmeticType.CABIN };
		for (int i = 0; i < t_parts.Length; i++)
		{
			t_parts[i].sprite = m_cosmeticsUILibrary.GetArt(t_types[i], a_config[t_types[i]]).Sprite;
			if (a_renderLayer != 0)
			{
				t_parts[i].gameObject.layer = a_renderLayer;
			}
		}
	}

	public void SetTrailState(bool a_state)
	{
		m_trail.gameObject.SetActive(a_state);
	}

	public void ShowTrail()
	{
		SetTrailState(true);
	}
}
