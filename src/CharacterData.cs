using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The customers a work order can deliver to.
/// </summary>
public class CharacterData : ScriptableObject
{
	[SerializeField]
	private List<Character> m_characters = new List<Character>();

	/// <summary>
	/// Null when no character has the name.
	/// </summary>
	public Character GetCharacterByName(string a_name)
	{
		return this.m_characters.Find((Character t_character) => t_character.Name == a_name);
	}
}
