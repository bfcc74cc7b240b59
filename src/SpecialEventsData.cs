using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The time-limited special events.
/// </summary>
public class SpecialEventsData : ScriptableObject
{
	public List<SpecialEvents> specialEventsList;
}
