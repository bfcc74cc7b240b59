/*
 * Exercises MapGenerator on map 0 of the jungle environment, as loaded by LoadMap. It checks the
 * chunk meshes, start and finish markers, prefab clones and obstacles built from the map data,
 * then the edits to chunks, control points and clones, and that Save followed by Load rebuilds
 * identical meshes. RoadLine and ClonesOnRoad read the road back from the built chunk meshes, so
 * clone heights are checked against what is rendered. ProceduralPlatform is built with and without
 * environment data and checked with FacesOut. The atlas packer is checked for bounds and padding.
 */
using System.Collections.Generic;
using System.IO;
using DorviRo.RectanglePacking;
using StandInHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The procedural map (MapGenerator from the map data: terrain, markers, clones, obstacles, editing) and the
/// procedural platform, and the atlas packer.
/// </summary>
public class MapTests
{
	/// <summary>
	/// The game scene's map generator, loaded on map 0 in the jungle.
	/// </summary>
	private static MapGenerator LoadMap()
	{
		TestGame.NewPlayer();
		MapGenerator t_map = Host.Find<MapGenerator>();
		t_map.gameObject.SetActive(true);
		// The object is activated before Load. Map 0 gives two chunks whose road runs from (0,0)
		// through (6,1) to (12,0).
		t_map.Load(t_map.m_gameEnvironmentData.GetEnvironmentByType(EnvironmentType.JUNGLE), Host.Find<MapDataRepository>().GetMapDataByID(0));
		return t_map;
	}

	private static void Near(Vector3 a_expected, Vector3 a_actual, float a_tolerance = 1e-3f)
	{
		// Passes when the two points are closer than the tolerance, 0.001 by default. The message
		// prints both points.
		Assert.True(Vector3.Distance(a_expected, a_actual) < a_tolerance, "expected " + a_expected + ", got " + a_actual);
	}

	/// <summary>
	/// The road line of a chunk: the second vertex of each front pair.
	/// </summary>
	private static List<Vector3> RoadLine(MapGenerator a_map, int a_chunk)
	{
		// Only the first half of the vertex array is read, at odd indices, so with 20 vertices it
		// takes 1, 3, 5, 7 and 9.
		Vector3[] t_vertices = a_map.GetChunkMeshFilter(a_chunk).mesh.vertices;
		List<Vector3> t_line = new List<Vector3>();
		for (int i = 1; i < t_vertices.Length / 2; i += 2)
		{
			t_line.Add(t_vertices[i]);
		}
		return t_line;
	}

	/// <summary>
	/// Every clone of prefab 0 sits at the height of the road line under its x, plus its offset.
	/// </summary>
	private static void ClonesOnRoad(MapGenerator a_map)
	{
		// The chunk lines are joined, so each shared chunk end appears twice.
		List<Vector3> t_line = new List<Vector3>();
		for (int i = 0; i < a_map.GetChunksCount(); i++)
		{
			t_line.AddRange(RoadLine(a_map, i));
		}
		for (int i = 0; i < a_map.GetPrefabClonesCount(0); i++)
		{
			Vector3 t_clone = a_map.GetPrefabCloneLocalPosition(0, i);
			// Finds the first road point at or beyond the clone's x, clamped to 1 so a clone
			// before the second point uses the first segment.
			int t_next = System.Math.Max(t_line.FindIndex((Vector3 t_point) => t_point.x >= t_clone.x), 1);
			Vector3 t_from = t_line[t_next - 1];
			// Linear height between the two road points. For example, a clone at x 3 between (2,0)
			// and (4,1) gets 0.5. The assert then adds the clone's offset and compares to three
			// decimals.
			float t_road = t_from.y + (t_line[t_next].y - t_from.y) * (t_clone.x - t_from.x) / (t_line[t_next].x - t_from.x);
			Assert.Equal(t_road + a_map.GetPrefabCloneOffset(0, i), t_clone.y, 3);
		}
	}

	[Fact]
	public void LoadBuildsTheTerrainMarkersClonesAndObstaclesFromTheMapData()
	{
		MapGenerator t_map = LoadMap();

		// The first front vertex sits 4 below the start, at (0,-4), and each chunk uses the front
		// and top materials.
		Assert.Equal(2, t_map.GetChunksCount());
		Near(new Vector3(0, 0, 0), RoadLine(t_map, 0)[0]);
		Near(new Vector3(6, 1, 0), RoadLine(t_map, 0)[RoadLine(t_map, 0).Count - 1]);
		Near(new Vector3(6, 1, 0), RoadLine(t_map, 1)[0]);
		Near(new Vector3(12, 0, 0), RoadLine(t_map, 1)[RoadLine(t_map, 1).Count - 1]);
		Near(new Vector3(0, -4, 0), t_map.GetChunkMeshFilter(0).mesh.vertices[0]);
		Assert.Equal(new[] { "front", "top" }, System.Array.ConvertAll(t_map.GetChunkMeshRenderer(0).sharedMaterials, (Material t_material) => t_material.name));

		// The first StartEndMaterialUpdater found is the start marker at the origin, without
		// FinishLine. The finish and the run end are both at (12,0).
		StartEndMaterialUpdater t_start = t_map.gameObject.GetComponentInChildren<StartEndMaterialUpdater>();
		Near(Vector3.zero, t_start.transform.position);
		Assert.Null(t_start.GetComponent<FinishLine>());
		Near(new Vector3(12, 0, 0), t_map.gameObject.GetComponentInChildren<FinishLine>().transform.position);
		Near(new Vector3(12, 0, 0), t_map.GetRunEndPosition());

		Assert.Equal(2, t_map.GetPrefabClonesCount(0));
		// Clone heights are checked loosely, to 0.05.
		Near(new Vector3(3, 1f, 1), t_map.GetPrefabCloneLocalPosition(0, 0), 0.05f);
		Near(new Vector3(9, 0.5f, 1), t_map.GetPrefabCloneLocalPosition(0, 1), 0.05f);

		Obstacle t_obstacle = Assert.Single(t_map.ObstacleGenerator.ActiveObstacles);
		Near(new Vector3(7, 3, 0), t_obstacle.transform.localPosition);
		Assert.Equal(new Vector2(3, 1), t_obstacle.GetComponent<CapsuleCollider2D>().size);

		Transform t_backgrounds = Host.Find<ScrollingBackgroundGenerator>().transform;
		Assert.Equal("background", t_backgrounds.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.True(t_map.GetChunkGameObject(0).activeSelf);
		Assert.False(t_map.GetChunkGameObject(1).activeSelf);
		// At first only chunk 0 is active. With the camera at x 9, one frame swaps that, and the
		// first background moves to 0.9 × 9 = 8.1 at height 6 and depth 30.
		Camera.main.transform.position = new Vector3(9, 0, -10);
		Host.Frame();
		Assert.False(t_map.GetChunkGameObject(0).activeSelf);
		Assert.True(t_map.GetChunkGameObject(1).activeSelf);
		Near(new Vector3(9 * 0.9f, 6, 30), t_backgrounds.GetChild(0).localPosition);
	}

	[Fact]
	public void EditsMoveTheRoadClonesAndObstaclesAndSaveReloadsThem()
	{
		MapGenerator t_map = LoadMap();

		// Control points come three per chunk, with joints at 0, 3, 6 and 9. Inserting at 0 adds a
		// chunk 3 wide, so joint 9 moves from 12 to 15, and the later clone and the obstacle shift
		// by 3 (9 to 12 and 7 to 10).
		t_map.InsertChunk(0);
		Assert.Equal(3, t_map.GetChunksCount());
		Near(new Vector3(3, 0, 0), t_map.GetControlPoint(3));
		Near(new Vector3(15, 0, 0), t_map.GetControlPoint(9));
		Assert.Equal(12f, t_map.GetPrefabCloneLocalPosition(0, 1).x, 3);
		Assert.Equal(10f, t_map.ObstacleGenerator.ActiveObstacles[0].transform.localPosition.x, 3);

		// Deleting chunk 1, which spans x 3 to 9, moves the last chunk by (-6,-1) so it joins at
		// (3,0). Its end goes to (9,-1), the clone inside the deleted chunk goes away, the other
		// clone moves from 12 to 6 and the obstacle from 10 to 4.
		t_map.DeleteChunk(1);
		ClonesOnRoad(t_map);
		Assert.Equal(2, t_map.GetChunksCount());
		Near(new Vector3(9, -1, 0), t_map.GetControlPoint(6));
		Assert.Equal(1, t_map.GetPrefabClonesCount(0));
		Assert.Equal(6f, t_map.GetPrefabCloneLocalPosition(0, 0).x, 3);
		Assert.Equal(4f, t_map.ObstacleGenerator.ActiveObstacles[0].transform.localPosition.x, 3);

		// The copy of chunk 0, 3 wide and flat, is appended after (9,-1), so joint 9 is at
		// (12,-1).
		t_map.InsertCopiedChunk(2, t_map.GetChunkControlPoints(0));
		Assert.Equal(3, t_map.GetChunksCount());
		Near(new Vector3(12, -1, 0), t_map.GetControlPoint(9));

		// MIRRORED at joint 3 puts handle 4 opposite handle 2 at the same distance. With the joint
		// at (3,0), handle 2 at (2,1) gives (4,-1).
		t_map.SetControlPointMode(3, ControlPointMode.MIRRORED);
		ClonesOnRoad(t_map);
		Near(new Vector3(4, 0, 0), t_map.GetControlPoint(4));
		t_map.SetControlPoint(2, new Vector2(2, 1));
		Near(new Vector3(4, -1, 0), t_map.GetControlPoint(4));
		// ALIGNED keeps handle 4 opposite but at its own length √2. Handle 2 at (1,0) therefore
		// puts it at (3 + 1.4142, 0).
		t_map.SetControlPointMode(3, ControlPointMode.ALIGNED);
		t_map.SetControlPoint(2, new Vector2(1, 0));
		Near(new Vector3(3 + 1.4142f, 0, 0), t_map.GetControlPoint(4));
		// The joint asked to go to (20,0) ends at (7,0), and handle 2 moves with it by the same 4
		// units, to (5,0).
		t_map.SetControlPoint(3, new Vector2(20, 0));
		ClonesOnRoad(t_map);
		Near(new Vector3(7, 0, 0), t_map.GetControlPoint(3));
		Near(new Vector3(5, 0, 0), t_map.GetControlPoint(2));
		Near(new Vector3(7, 0, 0), RoadLine(t_map, 1)[0]);

		// The y values 5 and 9 given here are not kept. The checked clone ends at y 0.25, its
		// offset above the flat road, as ClonesOnRoad confirms.
		t_map.InsertPrefabClone(0, new Vector3(1, 5, 1), Quaternion.identity, 0.25f);
		t_map.SetPrefabCloneLocalPosition(0, 1, new Vector3(1.5f, 9, 1));
		t_map.DuplicatePrefabClone(0, 1);
		t_map.DeletePrefabClone(0, 0);
		Assert.Equal(2, t_map.GetPrefabClonesCount(0));
		Near(new Vector3(1.5f, 0.25f, 1), t_map.GetPrefabCloneLocalPosition(0, 1));

		// Moving point 0 moves the map's transform to (1,1) and keeps point 0 at the local origin.
		// Every other point shifts by (-1,-1), so point 6 goes to (8,-2), and the clone's world x
		// stays 1.5.
		t_map.SetControlPoint(0, new Vector2(1, 1));
		Near(new Vector3(1, 1, 0), t_map.transform.position);
		Near(Vector3.zero, t_map.GetControlPoint(0));
		Near(new Vector3(1, 0, 0), t_map.GetControlPoint(1));
		Near(new Vector3(8, -2, 0), t_map.GetControlPoint(6));
		Assert.Equal(1.5f, t_map.GetPrefabCloneGlobalPosition(0, 1).x, 3);

		// Vertices and the clone position are taken before Save so the reload can be compared
		// exactly.
		List<Vector3[]> t_vertices = new List<Vector3[]>();
		for (int i = 0; i < t_map.GetChunksCount(); i++)
		{
			t_vertices.Add(t_map.GetChunkMeshFilter(i).mesh.vertices);
		}
		Vector3 t_clone = t_map.GetPrefabCloneLocalPosition(0, 1);
		ClonesOnRoad(t_map);
		t_map.Save();
		// Three chunks give 3 × 3 + 1 = 10 control points.
		Assert.Equal(10, t_map.SplineData.controlPoints.Count);
		Assert.Equal(ControlPointMode.ALIGNED, t_map.SplineData.controlPointModes[1]);
		Assert.Equal(2, t_map.PrefabPoolData.prefabsData[0].clonesData.Count);

		// Reloading from the generator's own environment and map data must rebuild the same meshes
		// and clones.
		t_map.Load(t_map.EnvironmentData, t_map.MapData);
		Assert.Equal(t_vertices.Count, t_map.GetChunksCount());
		for (int i = 0; i < t_vertices.Count; i++)
		{
			Assert.Equal(t_vertices[i], t_map.GetChunkMeshFilter(i).mesh.vertices);
		}
		Near(t_clone, t_map.GetPrefabCloneLocalPosition(0, 1));
		ClonesOnRoad(t_map);
		Near(new Vector3(4, 3, 0), t_map.ObstacleGenerator.ActiveObstacles[0].transform.localPosition);
	}

	/// <summary>
	/// Each face of the platform has two triangles wound to face out, and its normals face out too.
	/// </summary>
	private static void FacesOut(ProceduralPlatform a_platform)
	{
		// Faces and outward directions are paired by index.
		MeshFilter[] t_faces = { a_platform.TopSurface, a_platform.FrontSurface, a_platform.LeftSurface, a_platform.RightSurface, a_platform.BottomSurface };
		Vector3[] t_outs = { Vector3.up, Vector3.back, Vector3.left, Vector3.right, Vector3.down };
		for (int i = 0; i < t_faces.Length; i++)
		{
			Vector3[] t_vertices = t_faces[i].mesh.vertices;
			int[] t_triangles = t_faces[i].mesh.GetTriangles(0);
			Assert.Equal(6, t_triangles.Length);
			for (int j = 0; j < t_triangles.Length; j += 3)
			{
				Vector3 t_a = t_vertices[t_triangles[j + 1]] - t_vertices[t_triangles[j]];
				Vector3 t_b = t_vertices[t_triangles[j + 2]] - t_vertices[t_triangles[j]];
				// Cross product of the two edges from each triangle's first vertex, so the winding
				// must match the outward direction. For example, edges (1,0,0) and (0,0,1) give
				// (0,-1,0), down.
				Near(t_outs[i], new Vector3(t_a.y * t_b.z - t_a.z * t_b.y, t_a.z * t_b.x - t_a.x * t_b.z, t_a.x * t_b.y - t_a.y * t_b.x).normalized);
			}
			// Each face has four vertices, all with the outward normal.
			Assert.Equal(new[] { t_outs[i], t_outs[i], t_outs[i], t_outs[i] }, t_faces[i].mesh.normals);
		}
	}

	[Fact]
	public void PlatformBuildsInsetQuadsOutlinesAndSpritesPerEnvironment()
	{
		// The host and service locator are reset by hand, and only AudioService is registered, so
		// the platform loads without a player.
		Host.Reset(TestGame.SaveFolder);
		ServiceLocator.Reset();
		ServiceLocator.RegisterService(new AudioService());
		ProceduralPlatform t_platform = (ProceduralPlatform)Host.Load(typeof(ProceduralPlatform))[0];

		t_platform.UpdatePlatform(6, 2, null);
		FacesOut(t_platform);

		// The collider takes the full 6 by 2 box, depth is ±1, and the face quads are inset by
		// 0.1. For example, the top starts at x -2.9 and z 0.9.
		Assert.Equal(new Vector2(6, 2), t_platform.GetComponent<CapsuleCollider2D>().size);
		Near(new Vector3(-2.9f, 1, 0.9f), t_platform.TopSurface.mesh.vertices[0]);
		Near(new Vector3(2.9f, -0.9f, -1), t_platform.FrontSurface.mesh.vertices[1]);
		Near(new Vector3(-3, 0.9f, 0.9f), t_platform.LeftSurface.mesh.vertices[0]);
		Near(new Vector3(3, 0.9f, -0.9f), t_platform.RightSurface.mesh.vertices[0]);
		Near(new Vector3(-2.9f, -1, -0.9f), t_platform.BottomSurface.mesh.vertices[0]);
		// The uv x of the top's vertex 1 is 3 for a width of 6.
		Assert.Equal(3f, t_platform.TopSurface.mesh.uv[1].x, 3);
		Assert.Equal(0.1f, t_platform.TopOutline.startWidth);
		// Outlines are 0.1 wide, and the front one starts at -2.95, 0.95, half an outline width
		// inside the box edge.
		Near(new Vector3(-2.95f, 0.95f, -1), t_platform.FrontOutline.GetPosition(0));
		// Without environment data a single sprite child is built, its first vertex at
		// (2.5,1.5,-1).
		Assert.Equal(1, t_platform.SpriteParent.childCount);
		Near(new Vector3(2.5f, 1.5f, -1), t_platform.SpriteParent.GetChild(0).GetComponent<MeshFilter>().mesh.vertices[0]);

		EnvironmentData t_jungle = ScriptableObject.CreateInstance<EnvironmentData>();
		t_jungle.PlatformMaterial = new Material();
		t_platform.UpdatePlatform(4, 3, t_jungle);
		// With environment data and a 4 by 3 size, the top's first vertex is inset 0.2 in x and z.
		Near(new Vector3(-1.8f, 1.5f, 0.8f), t_platform.TopSurface.mesh.vertices[0]);
		FacesOut(t_platform);
		// The top uses the environment's material itself, and no sprite child remains.
		Assert.Same(t_jungle.PlatformMaterial, t_platform.TopSurface.GetComponent<MeshRenderer>().material);
		Assert.Equal(0, t_platform.SpriteParent.childCount);

		GameObject t_wheel = new GameObject("wheel");
		t_wheel.layer = LayerMask.NameToLayer("Wheel");
		TextWriter t_console = System.Console.Out;
		StringWriter t_log = new StringWriter();
		System.Console.SetOut(t_log);
		// A collision from an object on the Wheel layer is sent while output is captured. No line
		// tagged [Audio] may be written.
		Host.SendMessage(t_platform, "OnCollisionEnter2D", new Collision2D(t_wheel));
		System.Console.SetOut(t_console);
		Assert.DoesNotContain("[Audio]", t_log.ToString());
	}

	[Fact]
	public void AtlasPackerKeepsThePaddingBetweenEveryPairAndLeavesOutWhatCannotFit()
	{
		// A 20 by 20 area with padding 3. The last size, 21 by 1, is wider than the area, so six
		// of the seven rectangles are packed.
		RectanglePacker t_packer = new RectanglePacker(20, 20, 3);
		int[][] t_sizes = { new[] { 2, 6 }, new[] { 2, 2 }, new[] { 6, 2 }, new[] { 6, 2 }, new[] { 2, 4 }, new[] { 6, 2 }, new[] { 21, 1 } };
		for (int i = 0; i < t_sizes.Length; i++)
		{
			t_packer.InsertRectangle(t_sizes[i][0], t_sizes[i][1], i);
		}

		Assert.Equal(6, t_packer.PackRectangles());
		for (int i = 0; i < 6; i++)
		{
			IntegerRectangle t_a = t_packer.GetRectangle(i);
			// Each packed rectangle lies inside the area and is never the oversized id 6.
			Assert.True(t_a.id != 6 && t_a.right <= 20 && t_a.bottom <= 20);
			for (int j = i + 1; j < 6; j++)
			{
				IntegerRectangle t_b = t_packer.GetRectangle(j);
				// Each pair must be at least 3 apart on one side. For example, a right edge at 8
				// needs the other rectangle's x at 11 or beyond.
				Assert.True(t_a.right + 3 <= t_b.x || t_b.right + 3 <= t_a.x || t_a.bottom + 3 <= t_b.y || t_b.bottom + 3 <= t_a.y, t_a.id + " and " + t_b.id + " closer than 3");
			}
		}
	}
}
