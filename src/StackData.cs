using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The package stacks work orders load.
/// </summary>
public class StackData : ScriptableObject
{
	[SerializeField]
	private List<Stack> m_stacks = new List<Stack>();

	/// <summary>
	/// Null when no stack has the id.
	/// </summary>
	public Stack GetStackByID(int a_id)
	{
		return this.m_stacks.Find((Stack t_stack) => t_stack.ID == a_id);
	}
}
