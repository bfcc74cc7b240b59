/*
 * Serializable data record describing one area: its identity, display and localised names, UI
 * image, unlock level, environment category, terrain, physics and surface materials, scrolling
 * backgrounds and routes. It has no methods.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Marking the class Serializable lets Unity save these public fields inside an asset or component
/// that holds an AreaData.
/// </summary>
[Serializable]
public class AreaData
{
    public string ID;

    public string Name;
    public I2.Loc.LocalizedString LocalisedName;

    public UnityEngine.Sprite UiImage;
    public int UnlockLevel;

    public GameConstants.SEGMENT_ENVIRONMENT Environment;

    public TerrainData TerrainData;
    public UnityEngine.PhysicsMaterial2D PhysicsMaterial2D;
    public UnityEngine.Material SkyMaterial;
    public UnityEngine.Material FrontMaterial;
    public UnityEngine.Material TopMaterial;
    public UnityEngine.Material StartMaterial;
    public UnityEngine.Material FinishMaterial;

    public List<BackgroundData> ScrollingBackgroundsData;

    public List<RouteData> Routes;
}
