using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The environment assets, one per EnvironmentType.
/// </summary>
public class EnvironmentRepository : ScriptableObject
{
	[SerializeField]
	private List<EnvironmentData> m_environments = new List<EnvironmentData>();

	/// <summary>
	/// Null when no environment has the type.
	/// </summary>
	public EnvironmentData GetEnvironmentByType(EnvironmentType a_type)
	{
		return this.m_environments.Find((EnvironmentData t_environment) => t_environment.EnvironmentType == a_type);
	}
}
