/*
 * Drives the upgrades/cosmetics view without holding game state. Open switches between the two
 * screens, and the animator shakes the car or turns it to show its front or back. The Set methods
 * swap each preview part's sprite for art from CosmeticsUILibrary, and the On methods raise
 * events. Each preview slot maps to one CosmeticType, so the six setters differ only in their
 * image and type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared upgrades/cosmetics screen: the car preview and its parts, the toolbox buttons, share and
/// particles. Presses are reported through C# events.
/// </summary>
public class UpgradesCosmeticsPanel : MonoBehaviour
{
	[SerializeField]
	private GameObject m_upgradesScreen;
	[SerializeField]
	private GameObject m_cosmeticsScreen;
	[SerializeField]
	private Animator m_vehicleAnimator;
	[SerializeField]
	private Image m_toolboxButtonImage;
	[SerializeField]
	private Image m_paintboxButtonImage;
	[SerializeField]
	private List<ParticleSystem> m_particleSystems;
	[SerializeField]
	private CosmeticsUILibrary m_cosmeticsUILibrary;
	[SerializeField]
	private Image m_skinImage;
	[SerializeField]
	private Image m_topperImage;
	[SerializeField]
	private Image m_wheelImage;
	[SerializeField]
	private Image m_trailImage;
	[SerializeField]
	private Image m_topperBaseImage;
	[SerializeField]
	private Image m_interiorImage;

	/// <summary>
	/// Animator parameter IDs are hashed once per instance, so SetTrigger and SetBool skip the
	/// string lookup; the names must match the controller's parameters.
	/// </summary>
	private readonly int m_shakeTrigger = Animator.StringToHash("shake");
	private readonly int m_showBackBool = Animator.StringToHash("showBack");

	public event Action OpenMechanicToolbox;
	public event Action OpenDecoratorsToolbox;
	public event Action NativeShareAction;
	public event Action<bool> ToggleTip;

	public void Open(UpgradeCosmeticsScreen a_screen)
	{
		// Any screen value other than VEHICLEUPGRADE and COSMETICS hides both screens.
		m_upgradesScreen.SetActive(a_screen == UpgradeCosmeticsScreen.VEHICLEUPGRADE);
		m_cosmeticsScreen.SetActive(a_screen == UpgradeCosmeticsScreen.COSMETICS);
	}

	public void ShakeOnUpgrade()
	{
		m_vehicleAnimator.SetTrigger(m_shakeTrigger);
	}

	public void SwitchToCorrectCarSide(SideOfCar a_side)
	{
		// Only BACK sets showBack true; any other side sets it false.
		m_vehicleAnimator.SetBool(m_showBackBool, a_side == SideOfCar.BACK);
	}

	#region Car preview parts

	public void SetSkin(GCGameItemBase a_item)
	{
		SetPart(m_skinImage, CosmeticType.SKIN, a_item);
	}

	public void SetTopper(GCGameItemBase a_item)
	{
		SetPart(m_topperImage, CosmeticType.TOPPER, a_item);
	}

	public void SetWheel(GCGameItemBase a_item)
	{
		SetPart(m_wheelImage, CosmeticType.WHEELS, a_item);
	}

	public void SetTrail(GCGameItemBase a_item)
	{
		SetPart(m_trailImage, CosmeticType.TRAIL, a_item);
	}

	public void SetTopperBase(GCGameItemBase a_item)
	{
		// The topper base image is filled from the ARIAL type, and the interior below from CABIN.
		SetPart(m_topperBaseImage, CosmeticType.ARIAL, a_item);
	}

	public void SetInterior(GCGameItemBase a_item)
	{
		SetPart(m_interiorImage, CosmeticType.CABIN, a_item);
	}

	/// <summary>
	/// An empty slot shows its default part.
	/// </summary>
	private void SetPart(Image a_image, CosmeticType a_type, GCGameItemBase a_item)
	{
		// The image takes the Sprite of whatever GetArt returns for the type and item, so a null
		// result from that lookup would throw here.
		a_image.sprite = m_cosmeticsUILibrary.GetArt(a_type, a_item).Sprite;
	}

	#endregion

	public void SetToolboxButton(Sprite a_sprite)
	{
		m_toolboxButtonImage.sprite = a_sprite;
	}

	public void SetPaintboxButton(Sprite a_sprite)
	{
		m_paintboxButtonImage.sprite = a_sprite;
	}

	public void ShowParticleSystems(bool a_show)
	{
		// Shows or hides each particle system's GameObject rather than calling Play or Stop on it.
		foreach (ParticleSystem particleSystem in m_particleSystems)
		{
			particleSystem.gameObject.SetActive(a_show);
		}
	}

	#region Button Events

	public void OnMechanicToolboxPressed()
	{
		if (OpenMechanicToolbox != null)
		{
			OpenMechanicToolbox.Invoke();
		}
	}

	public void OnDecoratorsToolboxPressed()
	{
		if (OpenDecoratorsToolbox != null)
		{
			OpenDecoratorsToolbox.Invoke();
		}
	}

	public void OnSharePressed()
	{
		if (NativeShareAction != null)
		{
			NativeShareAction.Invoke();
		}
	}

	public void OnTipToggled(bool a_isActive)
	{
		if (ToggleTip != null)
		{
			ToggleTip.Invoke(a_isActive);
		}
	}

	#endregion
}
