using UnityEngine;

/// <summary>
/// An obstacle placed on a map.
/// </summary>
public class Obstacle : MonoBehaviour
{
	public void Pause()
	{
	}

	public void UnPause()
	{
	}

	/// <summary>
	/// Writes the obstacle's placement back into its map's data.
	/// </summary>
	public void Save()
	{
	}

	/// <summary>
	/// a_position is local to the map.
	/// </summary>
	public void SetPosition(Vector3 a_position)
	{
		transform.localPosition = a_position;
	}
}
