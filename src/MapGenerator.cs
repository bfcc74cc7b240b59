/*
 * Builds a playable run from environment and map data and then edits it in place. Load stores the
 * data and clears the previous run's clones and children. It applies the sky colour, terrain
 * materials and particles. When terrain, spline and prefab data are all present, it builds in turn
 * the spline, one terrain chunk per curve, the prefab clones, the start and end markers, the
 * obstacles, the scrolling backgrounds and the terrain renderer that Update drives each frame. The
 * spline, chunk pool and prefab pool are state shared by every editing call: chunk edits change
 * the spline, rebuild the affected chunks and move the clones and obstacles that follow. Save
 * copies the live spline and clone transforms back into the data objects and asks each active
 * obstacle to save itself.
 */
using System.Collections.Generic;
using FingersLite;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public EnvironmentRepository m_gameEnvironmentData;
    public GameObject m_startPointPrefab;
    public GameObject m_endPointPrefab;

    [SerializeField] private ScrollingBackgroundGenerator m_scrollingBackgroundGenerator;
    [SerializeField] private ObstacleGenerator m_obstacleGenerator;
    [SerializeField] GameObject m_snowParticles;
    [SerializeField] private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;

    public ObstacleGenerator ObstacleGenerator { get { return m_obstacleGenerator; } }

    public MapData MapData { get { return m_mapData; } }
    public EnvironmentData EnvironmentData { get { return m_environmentData; } }

    /// <summary>
    /// Instantiated as children of this object by CreateStartEnd, so the next Load's
    /// DestroyChildren removes them; they are null until a Load with data, and GetRunEndPosition
    /// and the marker updates need them.
    /// </summary>
    private GameObject m_startPoint;
    private GameObject m_endPoint;
    private Camera[] m_endPointScreenshotCameras;

    /// <summary>
    /// These three come from the environment and map data in Load; IsData requires all three, and
    /// both building and Save go through them.
    /// </summary>
    private TerrainData m_terrainData;
    public TerrainData TerrainData { get { return m_terrainData; } set { m_terrainData = value; } }

    private SplineData m_splineData;
    public SplineData SplineData { get { return m_splineData; } set { m_splineData = value; } }

    private PrefabPoolData m_prefabPoolData;
    public PrefabPoolData PrefabPoolData { get { return m_prefabPoolData; } set { m_prefabPoolData = value; } }

    private EnvironmentData m_environmentData;
    private MapData m_mapData;
    private CharacterSpriteData m_characterSpriteData;

    /// <summary>
    /// Live objects built from the data by CreateRun and CreateTerrainRenderer; IsSetup checks
    /// them, and all editing calls work on them.
    /// </summary>
    private Spline spline;
    private ChunkPool chunkPool;
    private PrefabPool prefabPool;
    private TerrainRenderer terrainRenderer;

    /// <summary>
    /// Passed to the TerrainRenderer when Load builds it; the local variable named offset in
    /// CreateRun is a clone's own value, not this field.
    /// </summary>
    public float offset;

    public bool autoSave;
    public bool autoLoad;

    public int environment;
    public int map;

    /// <summary>
    /// Starts an empty run: a spline with no stored points or modes, all clones and chunks removed,
    /// one standard curve inserted as chunk 0, and snow hidden. The spline is replaced but the
    /// pools are not, so a Load that built them must come first.
    /// </summary>
    public void Reset()
    {
        spline = new Spline(null, null);
        DeleteAllPrefabClones();
        DeleteAllChunks();
        InsertChunk(0, null);
        m_snowParticles.SetActive(false);
    }

    /// <summary>
    /// Uses the same callback, map name and environment that Load passes for stored obstacles, so
    /// m_mapData must already be set by Load.
    /// </summary>
    public Obstacle CreateObstacle(ObstacleType a_obstacleType)
    {
        return m_obstacleGenerator.CreateObstacle(a_obstacleType, OnObstacleSaveClicked, m_mapData.Name, m_environmentData);
    }

    /// <summary>
    /// True only when all four live objects exist; Save returns without writing anything when this
    /// is false.
    /// </summary>
    public bool IsSetup()
    {
        if (spline == null ||
            chunkPool == null ||
            prefabPool == null ||
            terrainRenderer == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when terrain, spline and prefab-pool data are all present; Save checks this
    /// alongside IsSetup.
    /// </summary>
    public bool IsData()
    {
        if (m_terrainData == null ||
            m_splineData == null ||
            m_prefabPoolData == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Order matters here. The old prefab pool is cleared and the old children destroyed before
    /// anything new is built. CreateRun must run before CreateStartEnd and CreateTerrainRenderer,
    /// because both read the spline and chunk pool it creates. The sprite data is optional; with
    /// null, the end marker's UpdateSprites is never called.
    /// </summary>
    public void Load(EnvironmentData a_environmentData, MapData a_mapData, CharacterSpriteData a_characterSpriteData = null)
    {
        m_environmentData = a_environmentData;
        m_mapData = a_mapData;
        m_characterSpriteData = a_characterSpriteData;

        // A first Load has no pool yet; later loads remove the previous run's clones before all
        // children of this object, including the old markers, are destroyed.
        if (prefabPool != null)
        {
            prefabPool.DeleteAllPrefabs();
        }

        ChildrenUtils.DestroyChildren(gameObject);

        m_terrainData = a_environmentData.TerrainData;
        // Missing terrain data is left for IsData below, which then builds nothing.
        if (m_terrainData != null)
        {
            // Set before CreateRun builds chunks from this terrain data.
            m_terrainData.front.material = a_environmentData.FrontMaterial;
            m_terrainData.top.material = a_environmentData.TopMaterial;
        }

        m_splineData = a_mapData.SplineData;

        m_prefabPoolData = a_mapData.PrefabPoolData;

        // Camera.main must exist here; the same camera is later handed to the terrain renderer.
        Camera.main.backgroundColor = a_environmentData.SkyColor;

        SetEnivironmentParticles(a_environmentData.EnvironmentType);

        if (IsData())
        {
            CreateRun();
            CreateStartEnd();
            m_obstacleGenerator.CreateObstacles(a_mapData.ObstaclesData, OnObstacleSaveClicked, a_mapData.Name, m_environmentData);
            SetScrollingTextures(a_environmentData.ScrollingBackgroundsData);
            CreateTerrainRenderer();
        }
    }

    void SetEnivironmentParticles(EnvironmentType a_environmentType)
    {
        // Snow shows only for the MOUNTAINS environment; every other type hides it, and Reset
        // hides it as well.
        m_snowParticles.SetActive(a_environmentType == EnvironmentType.MOUNTAINS);
    }

    private void SetScrollingTextures(List<BackgroundData> a_scrollingBackgrounds)
    {
        m_scrollingBackgroundGenerator.SetScrollingBackgrounds(a_scrollingBackgrounds);
    }

    /// <summary>
    /// Scans the control points, handles included, in list order and stops at the first one whose x
    /// exceeds a_value. It returns the point before that one, or point 0 when the very first point
    /// already exceeds a_value. With x values 0, 2, 5, 8 and a_value 3, it stops at 5 and returns
    /// the point at x 2. If no x exceeds a_value, or the list is empty, the result is Vector3.zero.
    /// </summary>
    public Vector3 GetNearestControlPointToX(float a_value)
    {
        Vector3 l_controlPoint = Vector3.zero;
        for (int i = 0; i < m_splineData.controlPoints.Count; i++)
        {
            if (m_splineData.controlPoints[i].x > a_value)
            {
                if (i > 0)
                    l_controlPoint = m_splineData.controlPoints[i - 1];
                else if (i == (m_splineData.controlPoints.Count - 1))
                    l_controlPoint = m_splineData.controlPoints[m_splineData.controlPoints.Count - 1];
                else
                    l_controlPoint = m_splineData.controlPoints[i];
                break;
            }
        }
        return l_controlPoint;
    }

    /// <summary>
    /// Reads m_splineData rather than the live spline and throws if its list is empty.
    /// </summary>
    public Vector3 GetLastControlPoint()
    {
        return m_splineData.controlPoints[m_splineData.controlPoints.Count - 1];
    }

    /// <summary>
    /// Valid only after Load has built the markers; the end marker sits on the live spline's last
    /// control point.
    /// </summary>
    public Vector3 GetRunEndPosition()
    {
        return m_endPoint.transform.position;
    }

    /// <summary>
    /// Forwards the pause to each active obstacle; a null obstacle list means there is nothing to
    /// pause.
    /// </summary>
    public void Pause()
    {
        if (m_obstacleGenerator.ActiveObstacles == null)
            return;

        for (int i = 0; i < m_obstacleGenerator.ActiveObstacles.Count; i++)
        {
            m_obstacleGenerator.ActiveObstacles[i].Pause();
        }
    }

    /// <summary>
    /// Mirror of Pause, with the same null guard.
    /// </summary>
    public void UnPause()
    {
        if (m_obstacleGenerator.ActiveObstacles == null)
            return;

        for (int i = 0; i < m_obstacleGenerator.ActiveObstacles.Count; i++)
        {
            m_obstacleGenerator.ActiveObstacles[i].UnPause();
        }
    }

    /// <summary>
    /// Builds the live run from stored data: the spline from control points and modes, one chunk
    /// per curve sampled at the terrain's segment length, then a Prefab for each stored entry and a
    /// Clone for each stored clone.
    /// </summary>
    private void CreateRun()
    {
        spline = new Spline(m_splineData.controlPoints, m_splineData.controlPointModes);
        // A single control point forms no curve, so a standard curve is added at index 0 to give
        // the run at least one chunk.
        if (spline.controlPoints.Count == 1)
            spline.InsertCurve(0, spline.StandarCurve(0));
        chunkPool = new ChunkPool(m_terrainData, transform);
        for (int i = 0; i < spline.GetCurveCount(); i++)
        {
            List<Vector3> points = SplineSegmenter.GetCurvePoints(spline, i, m_terrainData.segmentsLength);
            chunkPool.InsertChunk(points, i, spline.GetCurveCount());
        }
        prefabPool = new PrefabPool(m_terrainData, chunkPool);
        for (int i = 0; i < m_prefabPoolData.prefabsData.Count; i++)
        {
            Prefab prefab = new Prefab(m_terrainData, chunkPool, m_prefabPoolData.prefabsData[i].prefabToClone);
            for (int j = 0; j < m_prefabPoolData.prefabsData[i].clonesData.Count; j++)
            {
                Vector3 position = m_prefabPoolData.prefabsData[i].clonesData[j].position;
                Quaternion rotation = m_prefabPoolData.prefabsData[i].clonesData[j].rotation;
                // This local offset belongs to the clone and hides the offset field.
                float offset = m_prefabPoolData.prefabsData[i].clonesData[j].offset;
                Clone clone = new Clone(m_terrainData, chunkPool, prefab.prefabToClone, position, rotation, offset);
                prefab.clones.Add(clone);
            }
            prefabPool.prefabs.Add(prefab);
        }
    }

    /// <summary>
    /// Uses the main camera and the offset field; Update calls the renderer only once this has run.
    /// </summary>
    private void CreateTerrainRenderer()
    {
        terrainRenderer = new TerrainRenderer(chunkPool, Camera.main, offset);
        terrainRenderer.Start();
    }

    /// <summary>
    /// Both markers are parented to this object, so Load's DestroyChildren removes them. Positions,
    /// then materials, then sprites are applied.
    /// </summary>
    private void CreateStartEnd()
    {
        m_startPoint = Instantiate(m_startPointPrefab, gameObject.transform);
        m_endPoint = Instantiate(m_endPointPrefab, gameObject.transform);

        UpdateStartEndPointPositions();
        UpdateStartEndPointMaterials();
        UpdateStartEndPointSprites();
    }

    private void UpdateStartEndPointPositions()
    {
        // Start sits on the first control point and end on the last; Save and the chunk-editing
        // calls rerun this after they change the spline.
        m_startPoint.transform.position = spline.controlPoints[0];
        m_endPoint.transform.position = spline.controlPoints[spline.controlPoints.Count - 1];
    }

    private void UpdateStartEndPointMaterials()
    {
        // Assigning sharedMaterial sets the material asset itself rather than a per-renderer copy.
        // Both marker prefabs need a StartEndMaterialUpdater. The start marker uses the start
        // material on both top renderers, while the end marker gets the finish material only on
        // its start-end top.
        m_startPoint.GetComponent<StartEndMaterialUpdater>().TopMeshRenderer.sharedMaterial = m_environmentData.StartMaterial;
        m_startPoint.GetComponent<StartEndMaterialUpdater>().FrontMeshRenderer.sharedMaterial = m_environmentData.FrontStartMaterial;
        m_startPoint.GetComponent<StartEndMaterialUpdater>().TopStartEndMeshRenderer.sharedMaterial = m_environmentData.StartMaterial;

        m_endPoint.GetComponent<StartEndMaterialUpdater>().TopStartEndMeshRenderer.sharedMaterial = m_environmentData.FinishMaterial;
        m_endPoint.GetComponent<StartEndMaterialUpdater>().FrontMeshRenderer.sharedMaterial = m_environmentData.FrontStartMaterial;
        m_endPoint.GetComponent<StartEndMaterialUpdater>().TopMeshRenderer.sharedMaterial = m_environmentData.StartMaterial;
    }

    void UpdateStartEndPointSprites()
    {
        // House and character sprites change only when the end marker has the updater and Load
        // received sprite data.
        CharacterHouseSpriteUpdater l_characterHouseSpriteUpdater = m_endPoint.GetComponent<CharacterHouseSpriteUpdater>();
        if (l_characterHouseSpriteUpdater != null && m_characterSpriteData != null)
            l_characterHouseSpriteUpdater.UpdateSprites(m_characterSpriteData.HouseSprite, m_characterSpriteData.CharacterSprite);

        // GetComponentInChildren also checks the start marker itself; the depot image name is read
        // only when a reward builder is assigned.
        DepotSpriteUpdater l_depotSpriteUpdater = m_startPoint.GetComponentInChildren<DepotSpriteUpdater>();
        if (l_depotSpriteUpdater != null && m_vipRewardUIItemBuilder != null)
            l_depotSpriteUpdater.UpdateSpriteName(m_vipRewardUIItemBuilder.GetCurrentDepotImageName());
    }

    /// <summary>
    /// Handed to every obstacle, both stored and newly created, as its save callback.
    /// </summary>
    public void OnObstacleSaveClicked(Obstacle a_obstacle)
    {
    }

    /// <summary>
    /// Writes nothing unless the run is built and the data is present. Prefab data is cleared and
    /// rebuilt from each clone's local position, rotation, scale and offset, in pool order. Each
    /// active obstacle then saves itself, and the markers are re-placed.
    /// </summary>
    public void Save()
    {
        if (IsSetup() && IsData())
        {
            // A fresh list keeps the data from sharing the spline's list; Vector3 is a value type,
            // so each point is copied.
            m_splineData.controlPoints = new List<Vector3>();
            for (int i = 0; i < spline.controlPoints.Count; i++)
            {
                m_splineData.controlPoints.Add(spline.controlPoints[i]);
            }
            m_splineData.controlPointModes = new List<ControlPointMode>();
            for (int i = 0; i < spline.controlPointModes.Count; i++)
            {
                m_splineData.controlPointModes.Add(spline.controlPointModes[i]);
            }
            m_prefabPoolData.prefabsData.Clear();
            for (int i = 0; i < prefabPool.prefabs.Count; i++)
            {
                PrefabData prefabData = new PrefabData();
                prefabData.prefabToClone = prefabPool.prefabs[i].prefabToClone;
                for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
                {
                    CloneData cloneData = new CloneData();
                    cloneData.position = prefabPool.prefabs[i].clones[j].gameObject.transform.localPosition;
                    cloneData.rotation = prefabPool.prefabs[i].clones[j].gameObject.transform.localRotation;
                    cloneData.scale = prefabPool.prefabs[i].clones[j].gameObject.transform.localScale;
                    cloneData.offset = prefabPool.prefabs[i].clones[j].offset;
                    prefabData.clonesData.Add(cloneData);
                }
                m_prefabPoolData.prefabsData.Add(prefabData);
            }
            foreach (Obstacle obstacle in m_obstacleGenerator.ActiveObstacles)
            {
                obstacle.Save();
            }
            UpdateStartEndPointPositions();
        }
    }

    /// <summary>
    /// Moves the run's origin to where control point 0 is dragged, so point 0 stays at local zero.
    /// World positions of the control points and clones are recorded before the transform moves.
    /// Afterwards, points from index 2 on are converted back to local so they stay put in the
    /// world. Point 1 keeps its local value and so travels with the origin.
    /// </summary>
    private void MoveGameObject(Vector3 point)
    {
        List<Vector2> worldControlPoints = new List<Vector2>();
        for (int i = 0; i < spline.controlPoints.Count; i++)
        {
            // Recorded as Vector2, so only x and y of each point survive the round trip.
            worldControlPoints.Add((Vector2)transform.TransformPoint(spline.controlPoints[i]));
        }
        List<List<Vector3>> worldPrefabPointsList = new List<List<Vector3>>();
        for (int i = 0; i < prefabPool.prefabs.Count; i++)
        {
            List<Vector3> worldPrefabPoints = new List<Vector3>();
            for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
            {
                worldPrefabPoints.Add(prefabPool.prefabs[i].clones[j].gameObject.transform.position);
            }
            worldPrefabPointsList.Add(worldPrefabPoints);
        }
        spline.SetControlPoint(0, point);
        // With no rotation or scale: with the transform at (10,0) and point 0 dragged to local
        // (2,1), the transform moves to (12,1), point 0 is reset to (0,0), and a point at world
        // (15,3) is stored as local (3,2).
        transform.position = transform.TransformPoint(point);
        spline.SetControlPoint(0, Vector2.zero);
        for (int i = 2; i < spline.controlPoints.Count; i++)
        {
            spline.controlPoints[i] = transform.InverseTransformPoint(worldControlPoints[i]);
        }
        // All chunks are rebuilt from the new local points.
        UpdateAllChunks();
        for (int i = 0; i < prefabPool.prefabs.Count; i++)
        {
            for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
            {
                // Clones return to their recorded world positions; only those whose new local x
                // lies in chunk 0, the only curve that holds points 0 and 1, get Adjust.
                prefabPool.prefabs[i].clones[j].gameObject.transform.position = worldPrefabPointsList[i][j];
                if (chunkPool.GetChunkIndex(prefabPool.prefabs[i].clones[j].gameObject.transform.localPosition.x) == 0)
                {
                    prefabPool.prefabs[i].clones[j].Adjust();
                }
            }
        }
        UpdateStartEndPointPositions();
    }

    public int GetCurveCount()
    {
        return spline.GetCurveCount();
    }

    public List<Vector3> GetCurvePoints(int curveIndex)
    {
        return SplineSegmenter.GetCurvePoints(spline, curveIndex, m_terrainData.segmentsLength);
    }

    public int GetControlPointCount()
    {
        return spline.controlPoints.Count;
    }

    public int GetControlPointModeCount()
    {
        return spline.controlPointModes.Count;
    }

    public int GetMiddleControlPointIndex(int controlPointIndex)
    {
        return spline.GetMiddleControlPointIndex(controlPointIndex);
    }

    public Vector3 GetControlPoint(int controlPointIndex)
    {
        return spline.GetControlPoint(controlPointIndex);
    }

    public ControlPointMode GetControlPointMode(int controlPointIndex)
    {
        return spline.GetControlPointMode(controlPointIndex);
    }

    /// <summary>
    /// Clamps only the x of a dragged point so the curve keeps its order along x; y passes through
    /// unchanged. Anchors, at every third index, stay between the previous and next anchors, kept
    /// away from each by the larger of the handle spans on that side.
    /// </summary>
    private Vector2 FixControlPoint(int controlPointIndex, Vector2 point)
    {
        Vector2 newPoint = point;
        if (controlPointIndex % 3 == 0)
        {
            // Example with anchors at x 0, 6, 12 and handles at 2, 4, 8, 10, moving anchor 3. On
            // the left, a = 6 - 4 = 2 and b = 2 - 0 = 2, so min = 0 + 2 = 2. On the right, d = 8 -
            // 6 = 2 and e = 12 - 10 = 2, so max = 12 - 2 = 10, and x is clamped to [2, 10]. Index
            // 0 gets min negative infinity and the last anchor gets max positive infinity.
            float a = (controlPointIndex - 1) > 0 ? spline.controlPoints[controlPointIndex].x - spline.controlPoints[controlPointIndex - 1].x : 0;
            float b = (controlPointIndex - 1) > 0 ? spline.controlPoints[controlPointIndex - 2].x - spline.controlPoints[controlPointIndex - 3].x : 0;
            float c = a > b ? a : b;
            float min = (controlPointIndex - 1) > 0 ? spline.controlPoints[controlPointIndex - 3].x + c : float.NegativeInfinity;

            float d = (controlPointIndex + 1) < (spline.controlPoints.Count - 1) ? spline.controlPoints[controlPointIndex + 1].x - spline.controlPoints[controlPointIndex].x : 0;
            float e = (controlPointIndex + 1) < (spline.controlPoints.Count - 1) ? spline.controlPoints[controlPointIndex + 3].x - spline.controlPoints[controlPointIndex + 2].x : 0;
            float f = d > e ? d : e;
            float max = (controlPointIndex + 1) < (spline.controlPoints.Count - 1) ? spline.controlPoints[controlPointIndex + 3].x - f : float.PositiveInfinity;

            newPoint = new Vector2(Mathf.Clamp(newPoint.x, min, max), newPoint.y);
        }
        else
        {
            // Handles other than the run's first and last are bounded against middleIndex, the
            // index GetMiddleControlPointIndex returns for this handle.
            float min = 0;
            float max = 0;
            int middleIndex = GetMiddleControlPointIndex(controlPointIndex);
            Vector3 middlePoint = spline.controlPoints[middleIndex];

            if ((controlPointIndex - 1) != 0 && (controlPointIndex + 1) != spline.controlPoints.Count - 1)
            {
                // A handle just after middleIndex stays between that point and either the next
                // anchor or, when the handle at middleIndex - 1 is at or left of the previous
                // anchor, that point's x plus its gap back to the previous anchor. With the
                // example points, handle 4 gets min 6 and c = 6 - 0 = 6; since 4 > 0, max is 12.
                if (controlPointIndex == (middleIndex + 1))
                {
                    min = middlePoint.x;
                    float c = spline.controlPoints[controlPointIndex - 1].x - spline.controlPoints[controlPointIndex - 4].x;
                    max = spline.controlPoints[middleIndex - 1].x <= spline.controlPoints[controlPointIndex - 4].x ? (middlePoint.x + c) : spline.controlPoints[middleIndex + 3].x;
                }

                // The mirror case for a handle just before middleIndex. With the example points,
                // handle 2 gets max 6 and c = 12 - 6 = 6; since 8 < 12, min is 0.
                if (controlPointIndex == (middleIndex - 1))
                {
                    max = middlePoint.x;
                    float c = spline.controlPoints[controlPointIndex + 4].x - spline.controlPoints[controlPointIndex + 1].x;
                    min = spline.controlPoints[middleIndex + 1].x >= spline.controlPoints[controlPointIndex + 4].x ? (middlePoint.x - c) : spline.controlPoints[middleIndex - 3].x;
                }
            }
            else
            {
                // The run's first handle (index 1) and last handle (Count - 2) stay between the
                // anchors around them, found by integer division. With 7 points, index 1 gives the
                // x of points 0 and 3, and index 5 gives the x of points 3 and 6.
                min = spline.controlPoints[controlPointIndex / 3 * 3].x;
                max = spline.controlPoints[(controlPointIndex + 1 + 1) / 3 * 3].x;
            }

            newPoint = new Vector2(Mathf.Clamp(point.x, min, max), point.y);
        }
        return newPoint;
    }

    /// <summary>
    /// Dragging point 0 moves the whole run instead of reshaping it and skips clamping. Any other
    /// point is clamped, set, and the chunk of its curve is rebuilt. AdjustAllPrefabClonesOutside
    /// runs afterwards in both cases.
    /// </summary>
    public void SetControlPoint(int controlPointIndex, Vector2 point)
    {
        if (controlPointIndex == 0)
        {
            MoveGameObject(point);
        }
        else
        {
            Vector2 newPoint = FixControlPoint(controlPointIndex, point);
            spline.SetControlPoint(controlPointIndex, newPoint);
            int curveIndex = spline.GetCurveIndex(controlPointIndex);
            UpdateChunk(curveIndex);
            // For any mode other than FREE, the curve holding the index
            // GetEnforcedControlPointIndex returns is rebuilt too.
            if (spline.GetControlPointMode(controlPointIndex) != ControlPointMode.FREE)
            {
                int enforcedControlPointIndex = spline.GetEnforcedControlPointIndex(controlPointIndex);
                int adjacentCurveIndex = spline.GetCurveIndex(enforcedControlPointIndex);
                UpdateChunk(adjacentCurveIndex);
            }
            // For an anchor, the curve holding the index GetFixedControlPointIndex returns is
            // rebuilt as well.
            if (controlPointIndex % 3 == 0)
            {
                int fixedControlPointIndex = spline.GetFixedControlPointIndex(controlPointIndex);
                int fixedCurveIndex = spline.GetCurveIndex(fixedControlPointIndex);
                UpdateChunk(fixedCurveIndex);
            }
        }

        prefabPool.AdjustAllPrefabClonesOutside();
    }

    /// <summary>
    /// Rebuilds only the chunk of the curve holding the enforced point for this index, then runs
    /// the same clone adjustment as SetControlPoint.
    /// </summary>
    public void SetControlPointMode(int controlPointModeIndex, ControlPointMode controlPointMode)
    {
        spline.SetControlPointMode(controlPointModeIndex, controlPointMode);
        int curveIndex = spline.GetCurveIndex(spline.GetEnforcedControlPointIndex(controlPointModeIndex));
        UpdateChunk(curveIndex);
        prefabPool.AdjustAllPrefabClonesOutside();
    }

    /// <summary>
    /// The chunk accessors index straight into the pool and throw for an index out of range.
    /// </summary>
    public int GetChunksCount()
    {
        return chunkPool.chunks.Count;
    }

    public GameObject GetChunkGameObject(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].chunkObject;
    }

    public MeshFilter GetChunkMeshFilter(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].meshFilter;
    }

    public MeshRenderer GetChunkMeshRenderer(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].meshRenderer;
    }

    /// <summary>
    /// Pastes a curve taken from GetChunkControlPoints as a new chunk at chunkIndex, starting on
    /// the spline's anchor at chunkIndex * 3.
    /// </summary>
    public void InsertCopiedChunk(int chunkIndex, Vector3[] controlPoints)
    {
        InsertChunk(chunkIndex, GetInsertionPoint(chunkIndex, controlPoints));
    }

    /// <summary>
    /// Shifts the copied curve so its first point lands on the destination anchor and returns the
    /// three points after it, moved by the same x and y; z is kept. Copied (0,0), (1,2), (2,2),
    /// (3,0) with a destination at (10,5) gives (11,7), (12,7), (13,5). controlPoints needs at
    /// least four entries.
    /// </summary>
    public Vector3[] GetInsertionPoint(int chunkIndex, Vector3[] controlPoints)
    {
        Vector3[] controlPointsOffset = { controlPoints[1], controlPoints[2], controlPoints[3] };
        Vector3 controlPointOrigin = controlPoints[0];
        Vector3 controlPointDestination = spline.controlPoints[chunkIndex * 3];
        float x = controlPointDestination.x - controlPointOrigin.x;
        float y = controlPointDestination.y - controlPointOrigin.y;
        for (int i = 0; i < controlPointsOffset.Length; i++)
        {
            controlPointsOffset[i].x += x;
            controlPointsOffset[i].y += y;
        }
        return controlPointsOffset;
    }

    /// <summary>
    /// Without given points, a standard curve is used. After the curve and its chunk go in, every
    /// chunk from chunkIndex on is rebuilt. When another chunk follows, the clones and obstacles
    /// from the new chunk's start to the run's end move right in x only.
    /// </summary>
    public void InsertChunk(int chunkIndex, Vector3[] controlPoints = null)
    {
        if (controlPoints == null)
            controlPoints = spline.StandarCurve(chunkIndex);
        spline.InsertCurve(chunkIndex, controlPoints);
        List<Vector3> points = SplineSegmenter.GetCurvePoints(spline, chunkIndex, m_terrainData.segmentsLength);
        chunkPool.InsertChunk(points, chunkIndex, GetCurveCount());
        for (int i = 0; i < GetCurveCount(); i++)
        {
            if (i >= chunkIndex) UpdateChunk(i);
        }
        // UPDATE FOLLOWING PREFABS
        if (chunkPool.chunks.Count > chunkIndex + 1)
        {
            // The shift is the gap between the first points of the new chunk and the next one. If
            // the new chunk starts at x 20 and the next now starts at x 30, the shift is 10, and a
            // clone at local x 24 moves to 34. Nothing has moved yet, so the range picks the items
            // that lay past the insertion point.
            Vector3 posOffset = chunkPool.chunks[chunkIndex + 1].points[0] - chunkPool.chunks[chunkIndex].points[0];
            foreach (Clone clone in prefabPool.GetAllPrefabClonesBetween(
                chunkPool.chunks[chunkIndex].points[0].x,
                chunkPool.GetEndPoint().x))
            {
                Vector3 newPosition = new Vector3(
                    clone.gameObject.transform.localPosition.x + posOffset.x,
                    clone.gameObject.transform.localPosition.y,
                    clone.gameObject.transform.localPosition.z);
                clone.Update(
                    newPosition,
                    clone.gameObject.transform.localRotation,
                    clone.gameObject.transform.localScale,
                    clone.offset);
            }

            foreach (Obstacle obstacle in m_obstacleGenerator.GetIfPositionedBetweenRange(
                chunkPool.chunks[chunkIndex].points[0].x,
                chunkPool.GetEndPoint().x))
            {
                Vector3 newPosition = new Vector3(
                    obstacle.gameObject.transform.localPosition.x + posOffset.x,
                    obstacle.gameObject.transform.localPosition.y,
                    obstacle.gameObject.transform.localPosition.z);

                obstacle.SetPosition(newPosition);
            }
        }
        // The markers follow the spline's ends, also when the chunk went in at the end.
        UpdateStartEndPointPositions();
    }

    /// <summary>
    /// Returns the four points of curve chunkIndex. When fewer than three points follow that
    /// curve's start, it steps back one curve at a time until enough do or chunk 0 is reached. With
    /// 7 points, chunkIndex 5 tries starts 15, 12, 9 and 6, then stops at 3 and returns points 3 to
    /// 6.
    /// </summary>
    public Vector3[] GetChunkControlPoints(int chunkIndex)
    {
        bool found = false;
        int index = 0;
        int controlPointStartIndex = 0;
        while (!found)
        {
            controlPointStartIndex = (chunkIndex - index) * 3;
            if (spline.controlPoints.Count > controlPointStartIndex + 3 || (chunkIndex - index) == 0)
                found = true;
            index++;
        }
        Vector3[] controlPoints = {
            spline.GetControlPoint(controlPointStartIndex),
            spline.GetControlPoint(controlPointStartIndex + 1),
            spline.GetControlPoint(controlPointStartIndex + 2),
            spline.GetControlPoint(controlPointStartIndex + 3)
        };
        return controlPoints;
    }

    /// <summary>
    /// Hands chunkIndex and movementOffset to UpdateFollowingCurves and rebuilds all chunks. It
    /// then moves clones by the x offset and obstacles by both x and y. The range is read after the
    /// rebuild, so it starts at the chunk's new first x.
    /// </summary>
    public void PositionFollowingChunks(int chunkIndex, Vector2 movementOffset)
    {
        spline.UpdateFollowingCurves(chunkIndex, movementOffset);
        UpdateAllChunks();
        // UPDATE FOLLOWING PREFABS
        foreach (Clone clone in prefabPool.GetAllPrefabClonesBetween(
            chunkPool.chunks[chunkIndex].points[0].x,
            chunkPool.GetEndPoint().x))
        {
            Vector3 newPosition = new Vector3(
                clone.gameObject.transform.localPosition.x + movementOffset.x,
                clone.gameObject.transform.localPosition.y,
                clone.gameObject.transform.localPosition.z);
            clone.Update(
                newPosition,
                clone.gameObject.transform.localRotation,
                clone.gameObject.transform.localScale,
                clone.offset);
        }

        foreach (Obstacle obstacle in m_obstacleGenerator.GetIfPositionedBetweenRange(
            chunkPool.chunks[chunkIndex].points[0].x,
            chunkPool.GetEndPoint().x))
        {
            Vector3 newPosition = new Vector3(
                obstacle.gameObject.transform.localPosition.x + movementOffset.x,
                obstacle.gameObject.transform.localPosition.y + movementOffset.y,
                obstacle.gameObject.transform.localPosition.z);

            obstacle.SetPosition(newPosition);
        }
    }

    /// <summary>
    /// Clones inside the chunk are deleted first. Only when another chunk follows are the later
    /// clones and obstacles moved left and the curve and chunk removed; for the last chunk, only
    /// its clones go. A chunk from x 10 to 25 gives 15, so an obstacle at x 40 moves to 25.
    /// </summary>
    public void DeleteChunk(int chunkIndex)
    {
        prefabPool.DeleteAllPrefabClonesInChunk(chunkIndex);
        if (chunkPool.chunks.Count > chunkIndex + 1)
        {
            float posOffset = chunkPool.chunks[chunkIndex + 1].points[0].x - chunkPool.chunks[chunkIndex].points[0].x;
            foreach (Clone clone in prefabPool.GetAllPrefabClonesBetween(
                chunkPool.chunks[chunkIndex].points[0].x,
                chunkPool.GetEndPoint().x))
            {
                Vector3 newPosition = new Vector3(
                    clone.gameObject.transform.localPosition.x - posOffset,
                    clone.gameObject.transform.localPosition.y,
                    clone.gameObject.transform.localPosition.z);
                clone.Update(
                    newPosition,
                    clone.gameObject.transform.localRotation,
                    clone.gameObject.transform.localScale,
                    clone.offset);
            }

            foreach (Obstacle obstacle in m_obstacleGenerator.GetIfPositionedBetweenRange(
                chunkPool.chunks[chunkIndex].points[0].x,
                chunkPool.GetEndPoint().x))
            {
                Vector3 newPosition = new Vector3(
                    obstacle.gameObject.transform.localPosition.x - posOffset,
                    obstacle.gameObject.transform.localPosition.y,
                    obstacle.gameObject.transform.localPosition.z);

                obstacle.SetPosition(newPosition);
            }
            // The shift is measured before removal, since it needs the first points of both
            // chunks.
            spline.DeleteCurve(chunkIndex);
            chunkPool.DeleteChunk(chunkIndex);
            // Chunks from chunkIndex on now hold new indices and are rebuilt with them.
            for (int i = 0; i < GetCurveCount(); i++)
            {
                if (i >= chunkIndex) UpdateChunk(i);
            }
            prefabPool.AdjustAllPrefabClonesOutside();
            UpdateStartEndPointPositions();
        }
    }

    /// <summary>
    /// Resamples one curve at the terrain's segment length and passes the points, the index and the
    /// curve count to the chunk with the same index, so chunk and curve indices must match.
    /// </summary>
    public void UpdateChunk(int chunkIndex)
    {
        List<Vector3> points = SplineSegmenter.GetCurvePoints(spline, chunkIndex, m_terrainData.segmentsLength);
        chunkPool.chunks[chunkIndex].Update(points, chunkIndex, GetCurveCount());
    }

    /// <summary>
    /// Samples curve i for chunk i, relying on one chunk per curve as CreateRun and the insert and
    /// delete calls keep.
    /// </summary>
    public void UpdateAllChunks()
    {
        for (int i = 0; i < chunkPool.chunks.Count; i++)
        {
            List<Vector3> points = SplineSegmenter.GetCurvePoints(spline, i, m_terrainData.segmentsLength);
            chunkPool.chunks[i].Update(points, i, GetCurveCount());
        }
    }

    public void DeleteAllChunks()
    {
        chunkPool.DeleteAllChunks();
    }

    /// <summary>
    /// The prefab and clone accessors index straight into the prefab pool and need a built run.
    /// </summary>
    public int GetPrefabsCount()
    {
        return prefabPool.prefabs.Count;
    }

    public void InsertPrefab(GameObject prefabToClone)
    {
        prefabPool.InsertPrefab(prefabToClone);
    }

    public void DeletePrefab(int prefabIndex)
    {
        prefabPool.DeletePrefab(prefabIndex);
    }

    public GameObject GetPrefabToClone(int prefabIndex)
    {
        return prefabPool.prefabs[prefabIndex].prefabToClone;
    }

    public void SetPrefabToClone(int prefabIndex, GameObject gameObject)
    {
        prefabPool.prefabs[prefabIndex].prefabToClone = gameObject;
    }

    public int GetPrefabClonesCount(int prefabIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones.Count;
    }

    public void InsertPrefabClone(int prefabIndex, Vector3 position, Quaternion rotation, float offset)
    {
        prefabPool.prefabs[prefabIndex].InsertClone(position, rotation, offset);
    }

    public void DeletePrefabClone(int prefabIndex, int cloneIndex)
    {
        prefabPool.prefabs[prefabIndex].DeleteClone(cloneIndex);
    }

    /// <summary>
    /// A clone whose GameObject was destroyed compares equal to null in Unity. Its entry is removed
    /// and Vector3.zero returned, so the next clone now has this index and the clone count drops by
    /// one.
    /// </summary>
    public Vector3 GetPrefabCloneGlobalPosition(int prefabIndex, int cloneIndex)
    {
        if (prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject == null)
        {
            prefabPool.prefabs[prefabIndex].clones.RemoveAt(cloneIndex);
            return Vector3.zero;
        }
        else
            return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.position;
    }

    /// <summary>
    /// Unlike GetPrefabCloneGlobalPosition, these getters read the transform directly, with no
    /// check for a destroyed GameObject.
    /// </summary>
    public Quaternion GetPrefabCloneGlobalRotation(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.rotation;
    }

    /// <summary>
    /// lossyScale is the world scale Unity derives from the parent chain.
    /// </summary>
    public Vector3 GetPrefabCloneGlobalScale(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.lossyScale;
    }

    public Vector3 GetPrefabCloneLocalPosition(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localPosition;
    }

    public Quaternion GetPrefabCloneLocalRotation(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localRotation;
    }

    public Vector3 GetPrefabCloneLocalScale(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localScale;
    }

    public float GetPrefabCloneOffset(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].offset;
    }

    /// <summary>
    /// Clone.Update takes all four values, so each setter reads the other three from the clone and
    /// passes them along with the new one.
    /// </summary>
    public void SetPrefabCloneLocalPosition(int prefabIndex, int cloneIndex, Vector3 position)
    {
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneLocalRotation(int prefabIndex, int cloneIndex, Quaternion rotation)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneLocalScale(int prefabIndex, int cloneIndex, Vector3 scale)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneOffset(int prefabIndex, int cloneIndex, float offset)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void DuplicatePrefabClone(int prefabIndex, int cloneIndex)
    {
        prefabPool.prefabs[prefabIndex].DuplicateClone(cloneIndex);
    }

    public void DeletePrefabClonesBetween(int prefabIndex, float min, float max)
    {
        prefabPool.prefabs[prefabIndex].DeleteClonesBetween(min, max);
    }

    public void DeleteAllPrefabClonesBetween(float min, float max)
    {
        prefabPool.DeleteAllPrefabClonesBetween(min, max);
    }

    public void DeletePrefabClones(int prefabIndex)
    {
        prefabPool.prefabs[prefabIndex].DeleteAllClones();
    }

    public void DeleteAllPrefabClones()
    {
        prefabPool.DeleteAllPrefabClones();
    }

    // MonoBehaviour functions
    public void Start()
    {

    }

    /// <summary>
    /// Drives the terrain renderer each frame once Load has built it; before that, or after a Load
    /// without data, nothing runs.
    /// </summary>
    public void Update()
    {
        if (terrainRenderer != null)
        {
            terrainRenderer.Update();
        }

    }
}
