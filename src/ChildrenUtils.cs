using UnityEngine;

/// <summary>
/// Helpers over a GameObject's children.
/// </summary>
public static class ChildrenUtils
{
	/// <summary>
	/// Destroys every child of a_parent, last first.
	/// </summary>
	public static void DestroyChildren(GameObject a_parent)
	{
		for (int t_i = a_parent.transform.childCount - 1; t_i >= 0; t_i--)
		{
			Object.Destroy(a_parent.transform.GetChild(t_i).gameObject);
		}
	}
}
