using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parallax background layers behind the run; they stop scrolling while paused.
/// </summary>
public class ScrollingBackgroundGenerator : MonoBehaviour
{
	public void SetScrollingBackgrounds(List<BackgroundData> a_backgrounds)
	{
	}

	public void Pause()
	{
	}

	public void UnPause()
	{
	}
}
