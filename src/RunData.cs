/*
 * Serializable data holders with no behavior: a route carries its unlock level, stack and reward
 * numbers and its runs; each run groups a character, camera spline, prefab pool, store timings,
 * item spawn points and bridges.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable lets Unity save these public fields in assets and scenes.
/// </summary>
[System.Serializable]
public class RouteData
{
    #region Public variables

    public string ID;
    public string Name;
    public int UnlockLevel;

    public int[] StackHeights;
    public int StackDifficulty;
    public int PackageValue;
    public int ExperienceValue;

    // -- Routes
    public List<RunData> Runs;

    #endregion
}

[System.Serializable]
public class RunData
{

    #region Public variables

    public string ID;
    public string Name;
    public Character Character;

    // -- Camera system
    public SplineData SplineData;
    public PrefabPoolData PrefabPoolData;

    // -- Store
    public List<int> TimeLimits;
    public List<Vector3> ItemSpawnPoints;

    // -- Bridges
    public List<BridgeData> BridgesData;

    #endregion

}


[System.Serializable]
public class BackgroundData
{
    public Vector3 Position;
    public float Speed;
    public Material Material;
}
