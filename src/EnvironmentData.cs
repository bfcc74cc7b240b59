/*
 * ScriptableObject asset holding the look and physics of one environment type: terrain, 2D physics
 * material, sky colour, surface materials for several surfaces and scrolling backgrounds, with no
 * behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EnvironmentData : ScriptableObject
{
    public string ID;

    public EnvironmentType EnvironmentType;

    public Sprite UiImage;
    public TerrainData TerrainData;
    public PhysicsMaterial2D PhysicsMaterial2D;
    /// <summary>
    /// The sky is a colour here, unlike AreaData's sky material.
    /// </summary>
    public Color SkyColor;
    public Material FrontMaterial;
    public Material TopMaterial;
    public Material StartMaterial;
    public Material FinishMaterial;
    public Material FrontStartMaterial;
    public Material PlatformMaterial;
    public Material TopWaterMaterial;
    public Material FrontWaterMaterial;

    public List<BackgroundData> ScrollingBackgroundsData;
}
