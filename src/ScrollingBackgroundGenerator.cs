using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parallax background layers behind the run, one per BackgroundData under this object. A layer
/// stays at its Position against the camera's x and slides back by Speed times the camera's
/// travel: 0 moves with the camera, 1 stands still in the world. Paused, the layers stop.
/// </summary>
public class ScrollingBackgroundGenerator : MonoBehaviour
{
	private List<BackgroundData> m_backgrounds = new List<BackgroundData>();
	private List<GameObject> m_layers = new List<GameObject>();
	private bool m_isPaused;

	/// <summary>
	/// Replaces the layers of the map before.
	/// </summary>
	public void SetScrollingBackgrounds(List<BackgroundData> a_backgrounds)
	{
		foreach (GameObject t_layer in m_layers)
		{
			Destroy(t_layer);
		}
		m_layers.Clear();
		m_backgrounds = a_backgrounds;
		foreach (BackgroundData t_background in a_backgrounds)
		{
			GameObject t_layer = new GameObject("Background");
			t_layer.transform.SetParent(transform, false);
			t_layer.AddComponent<MeshRenderer>().sharedMaterial = t_background.Material;
			m_layers.Add(t_layer);
		}
		Scroll();
	}

	public void Pause()
	{
		m_isPaused = true;
	}

	public void UnPause()
	{
		m_isPaused = false;
	}

	private void Update()
	{
		if (!m_isPaused)
		{
			Scroll();
		}
	}

	private void Scroll()
	{
		float t_cameraX = Camera.main.transform.position.x;
		for (int i = 0; i < m_layers.Count; i++)
		{
			m_layers[i].transform.localPosition = m_backgrounds[i].Position + Vector3.right * (t_cameraX * (1f - m_backgrounds[i].Speed));
		}
	}
}
