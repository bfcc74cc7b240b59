using UnityEngine;

/// <summary>
/// Road terrain settings: the front and top surfaces and the length of the road's segments. The
/// game's own asset; it takes the place of the engine's type of the same name.
/// </summary>
public class TerrainData : ScriptableObject
{
	public TerrainSurface front = new TerrainSurface();
	public TerrainSurface top = new TerrainSurface();
	public float segmentsLength;
}
