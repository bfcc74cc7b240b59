using UnityEngine;

/// <summary>
/// Plays one of its clips by index.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
	/// <summary>
	/// Audio is not played yet.
	/// </summary>
	public void Play(int a_index)
	{
	}
}
