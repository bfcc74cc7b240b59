using UnityEngine;

/// <summary>
/// The 3-2-1 countdown before a run.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
	public void Begin()
	{
	}
}
