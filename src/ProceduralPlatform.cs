/*
 * Builds a box-shaped platform at a requested width and height out of five quad meshes (top,
 * front, left, right, bottom), five line-renderer outlines, and any number of decorative sprite
 * quads, using per-environment UVs, dimensions and material. UpdatePlatform is the single entry
 * point. It lazily builds the environment lookup and the surface mesh clones, resizes the capsule
 * collider, then writes vertices, UVs, bounds, mesh assignments, outlines and sprites in that
 * order. Surface meshes are cloned once and rewritten in place on later calls, while sprite
 * objects and meshes are destroyed and rebuilt each time. Separately, the first wheel-layer
 * collision plays a sound when the platform sits more than one unit above the road, and then stays
 * latched until ResetCarInteraction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProceduralPlatform : MonoBehaviour
{
    #region PUBLIC_INSPECTOR_VARIABLES

    /// <summary>
    /// Each filter is given its own cloned mesh in UpdateMeshes. When environment data is supplied,
    /// the MeshRenderer on the same object also gets that environment's material.
    /// </summary>
    public MeshFilter TopSurface;
    public MeshFilter FrontSurface;
    public MeshFilter LeftSurface;
    public MeshFilter RightSurface;
    public MeshFilter BottomSurface;

    /// <summary>
    /// UpdateOutline writes positions 0 to 3 on each renderer, so each one needs a position count
    /// of at least four.
    /// </summary>
    public LineRenderer TopOutline;
    public LineRenderer FrontOutline;
    public LineRenderer LeftOutline;
    public LineRenderer RightOutline;
    public LineRenderer BottomOutline;

    /// <summary>
    /// Template cloned for every surface and every sprite. The vertex and UV arrays written later
    /// always have four entries, so this mesh is expected to have four vertices.
    /// </summary>
    public Mesh Quad;

    public Transform SpriteParent;
    /// <summary>
    /// Cloned once per sprite under SpriteParent and activated after cloning, so the prefab itself
    /// can stay inactive.
    /// </summary>
    public MeshFilter SpritePrefab;

    /// <summary>
    /// Each EnvironmentType may appear only once here, because CreateEnvironmentDictionary uses
    /// Dictionary.Add, which throws on a duplicate key.
    /// </summary>
    public List<PlatformEnvironmentData> EnvironmentData = new List<PlatformEnvironmentData>();

    #endregion //PUBLIC_INSPECTOR_VARIABLES

    #region VARIABLES

    /// <summary>
    /// Built only on the first UpdatePlatform call, so later edits to EnvironmentData are not
    /// picked up.
    /// </summary>
    private Dictionary<EnvironmentType, PlatformEnvironmentData> m_environmentDictionary;

    /// <summary>
    /// Per-instance clones of Quad, null until the first UpdatePlatform call, after which they are
    /// reused and overwritten.
    /// </summary>
    private Mesh m_topSurfaceMesh;
    private Mesh m_frontSurfaceMesh;
    private Mesh m_leftSurfaceMesh;
    private Mesh m_rightSurfaceMesh;
    private Mesh m_bottomSurfaceMesh;
    /// <summary>
    /// Latch set by the first wheel contact so later contacts are ignored until ResetCarInteraction
    /// clears it.
    /// </summary>
    private bool m_carLandedOnPlatform = false;

    /// <summary>
    /// Parallel lists: the filter at index i displays the mesh at index i.
    /// </summary>
    private List<MeshFilter> m_spriteFilters = new List<MeshFilter>();
    private List<Mesh> m_spriteMeshes = new List<Mesh>();

    #pragma warning disable 0649
    [SerializeField] private AudioPlayer m_audioPlayer;
    #pragma warning restore 0649

    #endregion //VARIABLES

    #region PUBLIC_FUNCTIONS

    /// <summary>
    /// A null a_environmentData falls back to the SWEETS entry for geometry and leaves the current
    /// materials untouched. If the chosen type has no entry in EnvironmentData, the dictionary
    /// lookup throws.
    /// </summary>
    public void UpdatePlatform(float a_width, float a_height, EnvironmentData a_environmentData)
    {
        Initialise();

        CapsuleCollider2D capsuleCollider2D = GetComponent<CapsuleCollider2D>();
        capsuleCollider2D.size = new Vector2(a_width, a_height);
        
        PlatformEnvironmentData environmentData = m_environmentDictionary[a_environmentData != null ? a_environmentData.EnvironmentType : EnvironmentType.SWEETS];

        if (a_environmentData != null)
        {
            TopSurface.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
            FrontSurface.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
            LeftSurface.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
            RightSurface.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
            BottomSurface.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
        }

        // Half extents of the box. Depth always comes from the environment default rather than the
        // request. Example: width 4, height 2, DefaultDimensions (2,1,1) give offset (2,1,0.5) and
        // scale (2,2).
        Vector3 vertexOffset = new Vector3(a_width * 0.5f, a_height * 0.5f, environmentData.DefaultDimensions.z * 0.5f);
        Vector2 scale = new Vector2(a_width / environmentData.DefaultDimensions.x, a_height / environmentData.DefaultDimensions.y);

        // Runs after Initialise, because the surface meshes must exist before their vertices are
        // written.
        UpdateVertices(vertexOffset, environmentData.OutlineWidth);

        // Walks UIntervals repeatedly, adding 1 per full pass, until it reaches the first boundary
        // at or beyond scale.x. The texture therefore ends on a boundary. Example: UIntervals
        // {0.5, 1.0} with scale.x 1.7 yields 0.5, 1.0, 1.5, 2.0 and stops at 2.0. If scale.x is 0
        // or less, the loop never runs and intervalU stays 0.
        float intervalU = 0;

        float uvOffset = 0;
        int intervalIndex = 0;
        while (intervalU < scale.x)
        {
            intervalU = environmentData.UIntervals[intervalIndex] + uvOffset;

            intervalIndex++;
            if (intervalIndex >= environmentData.UIntervals.Length)
            {
                intervalIndex = 0;
                uvOffset++;
            }
        }

        // intervalU becomes the U extent of the top, bottom and front faces, so their texture
        // tiles horizontally with the platform's width.
        UpdateUVs(intervalU, environmentData.TopSurfaceUVs, environmentData.FrontSurfaceUVs, environmentData.SideSurfaceUVs);
        UpdateMeshes();
        UpdateOutline(vertexOffset, environmentData.OutlineWidth);

        UpdateSprites(environmentData.Sprites, vertexOffset, scale, a_environmentData);
    }

    public void ResetCarInteraction()
    {
        m_carLandedOnPlatform = false;
    }

    #endregion //PUBLIC_FUNCTIONS

    #region PRIVATE_FUNCTIONS

    /// <summary>
    /// Safe to call on every update, because both steps skip work already done.
    /// </summary>
    private void Initialise()
    {
        CreateEnvironmentDictionary();
        CreateMeshes();
    }

    private void CreateEnvironmentDictionary()
    {
        if (m_environmentDictionary != null)
            return;

        m_environmentDictionary = new Dictionary<EnvironmentType, PlatformEnvironmentData>(EnvironmentData.Count);
        foreach(PlatformEnvironmentData data in EnvironmentData)
        {
            m_environmentDictionary.Add(data.EnvironmentType, data);
        }
    }

    /// <summary>
    /// Each clone's normals are overwritten to point straight out of its own face, so lighting does
    /// not depend on the normals stored in Quad.
    /// </summary>
    private void CreateMeshes()
    {
        if (m_topSurfaceMesh == null)
        {
            m_topSurfaceMesh = Instantiate(Quad);
            Vector3[] normals = m_topSurfaceMesh.normals;
            for(int i = 0; i < normals.Length; i++)
            {
                normals[i] = Vector3.up;
            }
            m_topSurfaceMesh.normals = normals;
        }

        if (m_frontSurfaceMesh == null)
        {
            m_frontSurfaceMesh = Instantiate(Quad);
            Vector3[] normals = m_frontSurfaceMesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = Vector3.back;
            }
            m_frontSurfaceMesh.normals = normals;
        }

        if (m_leftSurfaceMesh == null)
        {
            m_leftSurfaceMesh = Instantiate(Quad);
            Vector3[] normals = m_leftSurfaceMesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = Vector3.left;
            }
            m_leftSurfaceMesh.normals = normals;
        }

        if (m_rightSurfaceMesh == null)
        {
            m_rightSurfaceMesh = Instantiate(Quad);
            Vector3[] normals = m_rightSurfaceMesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = Vector3.right;
            }
            m_rightSurfaceMesh.normals = normals;
        }

        if (m_bottomSurfaceMesh == null)
        {
            m_bottomSurfaceMesh = Instantiate(Quad);
            Vector3[] normals = m_bottomSurfaceMesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = Vector3.down;
            }
            m_bottomSurfaceMesh.normals = normals;
        }
    }

    /// <summary>
    /// Each face is inset by the outline width along the edges it shares with neighbouring faces,
    /// leaving strips for the outline lines to cover. Example: half width 2 and outline 0.1 give a
    /// top face spanning x from -1.9 to 1.9. Index pairs 0/1 and 2/3 are opposite corners, and
    /// UpdateUVs relies on this same order.
    /// </summary>
    private void UpdateVertices(Vector3 a_vertexOffset, float a_outlineWidth)
    {
        Vector3[] vertices = new Vector3[4];

        vertices[0] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), a_vertexOffset.y, a_vertexOffset.z - a_outlineWidth);
        vertices[1] = new Vector3(a_vertexOffset.x  - a_outlineWidth, a_vertexOffset.y, -(a_vertexOffset.z - a_outlineWidth));
        vertices[2] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), a_vertexOffset.y, -(a_vertexOffset.z - a_outlineWidth));
        vertices[3] = new Vector3(a_vertexOffset.x - a_outlineWidth, a_vertexOffset.y, a_vertexOffset.z - a_outlineWidth);
        m_topSurfaceMesh.vertices = vertices;

        vertices[0] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), a_vertexOffset.y - a_outlineWidth , -a_vertexOffset.z);
        vertices[1] = new Vector3(a_vertexOffset.x - a_outlineWidth, -(a_vertexOffset.y - a_outlineWidth), -a_vertexOffset.z);
        vertices[2] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), -(a_vertexOffset.y - a_outlineWidth), -a_vertexOffset.z);
        vertices[3] = new Vector3(a_vertexOffset.x - a_outlineWidth, a_vertexOffset.y - a_outlineWidth, -a_vertexOffset.z);
        m_frontSurfaceMesh.vertices = vertices;
        
        vertices[0] = new Vector3(-a_vertexOffset.x, a_vertexOffset.y - a_outlineWidth, a_vertexOffset.z - a_outlineWidth);
        vertices[1] = new Vector3(-a_vertexOffset.x, -(a_vertexOffset.y - a_outlineWidth), -(a_vertexOffset.z - a_outlineWidth));
        vertices[2] = new Vector3(-a_vertexOffset.x, -(a_vertexOffset.y - a_outlineWidth), a_vertexOffset.z - a_outlineWidth);
        vertices[3] = new Vector3(-a_vertexOffset.x, a_vertexOffset.y - a_outlineWidth, -(a_vertexOffset.z - a_outlineWidth));
        m_leftSurfaceMesh.vertices = vertices;
        
        vertices[0] = new Vector3(a_vertexOffset.x, a_vertexOffset.y - a_outlineWidth, -(a_vertexOffset.z - a_outlineWidth));
        vertices[1] = new Vector3(a_vertexOffset.x, -(a_vertexOffset.y - a_outlineWidth), a_vertexOffset.z - a_outlineWidth);
        vertices[2] = new Vector3(a_vertexOffset.x, -(a_vertexOffset.y - a_outlineWidth), -(a_vertexOffset.z - a_outlineWidth));
        vertices[3] = new Vector3(a_vertexOffset.x, a_vertexOffset.y - a_outlineWidth, a_vertexOffset.z - a_outlineWidth);
        m_rightSurfaceMesh.vertices = vertices;

        vertices[0] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), -a_vertexOffset.y, -(a_vertexOffset.z - a_outlineWidth));
        vertices[1] = new Vector3(a_vertexOffset.x - a_outlineWidth, -a_vertexOffset.y, a_vertexOffset.z - a_outlineWidth);
        vertices[2] = new Vector3(-(a_vertexOffset.x - a_outlineWidth), -a_vertexOffset.y, a_vertexOffset.z - a_outlineWidth);
        vertices[3] = new Vector3(a_vertexOffset.x - a_outlineWidth, -a_vertexOffset.y, -(a_vertexOffset.z - a_outlineWidth));
        m_bottomSurfaceMesh.vertices = vertices;
    }

    /// <summary>
    /// Corner order matches UpdateVertices: 0 is (minU, maxV), 1 is (maxU, minV), 2 is (minU,
    /// minV), 3 is (maxU, maxV). Top and front take only V from their rects, with U running from 0
    /// to a_intervalU. The side faces use the full side rect in both axes.
    /// </summary>
    private void UpdateUVs(float a_intervalU, Rect a_topSurfaceUVs, Rect a_frontSurfaceUVs, Rect a_sideSurfaceUVs)
    {
        Vector2[] uvs = new Vector2[4];

        uvs[0] = new Vector2(0, a_topSurfaceUVs.yMax);
        uvs[1] = new Vector2(a_intervalU, a_topSurfaceUVs.yMin);
        uvs[2] = new Vector2(0, a_topSurfaceUVs.yMin);
        uvs[3] = new Vector2(a_intervalU, a_topSurfaceUVs.yMax);

        m_topSurfaceMesh.uv = uvs;
        // The bottom face shares the top face's UVs.
        m_bottomSurfaceMesh.uv = uvs;

        uvs[0] = new Vector2(0, a_frontSurfaceUVs.yMax);
        uvs[1] = new Vector2(a_intervalU, a_frontSurfaceUVs.yMin);
        uvs[2] = new Vector2(0, a_frontSurfaceUVs.yMin);
        uvs[3] = new Vector2(a_intervalU, a_frontSurfaceUVs.yMax);

        m_frontSurfaceMesh.uv = uvs;

        uvs[0] = new Vector2(a_sideSurfaceUVs.xMin, a_sideSurfaceUVs.yMax);
        uvs[1] = new Vector2(a_sideSurfaceUVs.xMax, a_sideSurfaceUVs.yMin);
        uvs[2] = new Vector2(a_sideSurfaceUVs.xMin, a_sideSurfaceUVs.yMin);
        uvs[3] = new Vector2(a_sideSurfaceUVs.xMax, a_sideSurfaceUVs.yMax);

        m_leftSurfaceMesh.uv = uvs;
        m_rightSurfaceMesh.uv = uvs;
    }

    /// <summary>
    /// Bounds are recalculated after the vertex changes; otherwise culling would use the old box
    /// size.
    /// </summary>
    private void UpdateMeshes()
    {
        m_topSurfaceMesh.RecalculateBounds();
        m_frontSurfaceMesh.RecalculateBounds();
        m_leftSurfaceMesh.RecalculateBounds();
        m_rightSurfaceMesh.RecalculateBounds();
        m_bottomSurfaceMesh.RecalculateBounds();

        TopSurface.mesh = m_topSurfaceMesh;
        FrontSurface.mesh = m_frontSurfaceMesh;
        LeftSurface.mesh = m_leftSurfaceMesh;
        RightSurface.mesh = m_rightSurfaceMesh;
        BottomSurface.mesh = m_bottomSurfaceMesh;
    }

    /// <summary>
    /// Each line sits half an outline width in from the face edge. Example: half width 2 and
    /// outline 0.1 place the line at 1.95, and at width 0.1 it covers 1.9 to 2.0, which is exactly
    /// the strip left by the inset faces. The four points go around the face's rectangle in order.
    /// Each face's points are multiplied by a fixed quaternion that is paired with a fixed local
    /// rotation on that renderer's transform.
    /// </summary>
    private void UpdateOutline(Vector3 a_vertexOffset, float a_outlineWidth)
    {
        float outlineOffset = a_outlineWidth * 0.5f;

        TopOutline.startWidth = a_outlineWidth;
        TopOutline.endWidth = a_outlineWidth;
        TopOutline.transform.localRotation = Quaternion.LookRotation(Vector3.down);
        TopOutline.SetPosition(0, Quaternion.LookRotation(Vector3.up, Vector3.back) * new Vector3(-(a_vertexOffset.x - outlineOffset), a_vertexOffset.y, a_vertexOffset.z - outlineOffset));
        TopOutline.SetPosition(1, Quaternion.LookRotation(Vector3.up, Vector3.back) * new Vector3(a_vertexOffset.x - outlineOffset, a_vertexOffset.y, a_vertexOffset.z - outlineOffset));
        TopOutline.SetPosition(2, Quaternion.LookRotation(Vector3.up, Vector3.back) * new Vector3(a_vertexOffset.x - outlineOffset, a_vertexOffset.y, -(a_vertexOffset.z - outlineOffset)));
        TopOutline.SetPosition(3, Quaternion.LookRotation(Vector3.up, Vector3.back) * new Vector3(-(a_vertexOffset.x - outlineOffset), a_vertexOffset.y, -(a_vertexOffset.z - outlineOffset)));

        FrontOutline.startWidth = a_outlineWidth;
        FrontOutline.endWidth = a_outlineWidth;
        FrontOutline.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
        FrontOutline.SetPosition(0, Quaternion.LookRotation(Vector3.forward, Vector3.up) * new Vector3(-(a_vertexOffset.x - outlineOffset), a_vertexOffset.y - outlineOffset, -a_vertexOffset.z));
        FrontOutline.SetPosition(1, Quaternion.LookRotation(Vector3.forward, Vector3.up) * new Vector3(a_vertexOffset.x - outlineOffset, a_vertexOffset.y - outlineOffset, -a_vertexOffset.z));
        FrontOutline.SetPosition(2, Quaternion.LookRotation(Vector3.forward, Vector3.up) * new Vector3(a_vertexOffset.x - outlineOffset, -(a_vertexOffset.y - outlineOffset), -a_vertexOffset.z));
        FrontOutline.SetPosition(3, Quaternion.LookRotation(Vector3.forward, Vector3.up) * new Vector3(-(a_vertexOffset.x - outlineOffset), -(a_vertexOffset.y - outlineOffset), -a_vertexOffset.z));

        LeftOutline.startWidth = a_outlineWidth;
        LeftOutline.endWidth = a_outlineWidth;
        LeftOutline.transform.localRotation = Quaternion.LookRotation(Vector3.right);
        LeftOutline.SetPosition(0, Quaternion.LookRotation(Vector3.left, Vector3.up) * new Vector3(-a_vertexOffset.x, a_vertexOffset.y - outlineOffset, a_vertexOffset.z - outlineOffset));
        LeftOutline.SetPosition(1, Quaternion.LookRotation(Vector3.left, Vector3.up) * new Vector3(-a_vertexOffset.x, a_vertexOffset.y - outlineOffset, -(a_vertexOffset.z - outlineOffset)));
        LeftOutline.SetPosition(2, Quaternion.LookRotation(Vector3.left, Vector3.up) * new Vector3(-a_vertexOffset.x, -(a_vertexOffset.y - outlineOffset), -(a_vertexOffset.z - outlineOffset)));
        LeftOutline.SetPosition(3, Quaternion.LookRotation(Vector3.left, Vector3.up) * new Vector3(-a_vertexOffset.x, -(a_vertexOffset.y - outlineOffset), a_vertexOffset.z - outlineOffset));

        RightOutline.startWidth = a_outlineWidth;
        RightOutline.endWidth = a_outlineWidth;
        RightOutline.transform.localRotation = Quaternion.LookRotation(Vector3.left);
        RightOutline.SetPosition(0, Quaternion.LookRotation(Vector3.right, Vector3.up) * new Vector3(a_vertexOffset.x, a_vertexOffset.y - outlineOffset, -(a_vertexOffset.z - outlineOffset)));
        RightOutline.SetPosition(1, Quaternion.LookRotation(Vector3.right, Vector3.up) * new Vector3(a_vertexOffset.x, a_vertexOffset.y - outlineOffset, a_vertexOffset.z - outlineOffset));
        RightOutline.SetPosition(2, Quaternion.LookRotation(Vector3.right, Vector3.up) * new Vector3(a_vertexOffset.x, -(a_vertexOffset.y - outlineOffset), a_vertexOffset.z - outlineOffset));
        RightOutline.SetPosition(3, Quaternion.LookRotation(Vector3.right, Vector3.up) * new Vector3(a_vertexOffset.x, -(a_vertexOffset.y - outlineOffset), -(a_vertexOffset.z - outlineOffset)));

        BottomOutline.startWidth = a_outlineWidth;
        BottomOutline.endWidth = a_outlineWidth;
        BottomOutline.transform.localRotation = Quaternion.LookRotation(Vector3.up);
        BottomOutline.SetPosition(0, Quaternion.LookRotation(Vector3.down, Vector3.forward) * new Vector3(-(a_vertexOffset.x - outlineOffset), -a_vertexOffset.y, -(a_vertexOffset.z - outlineOffset)));
        BottomOutline.SetPosition(1, Quaternion.LookRotation(Vector3.down, Vector3.forward) * new Vector3(a_vertexOffset.x - outlineOffset, -a_vertexOffset.y, -(a_vertexOffset.z - outlineOffset)));
        BottomOutline.SetPosition(2, Quaternion.LookRotation(Vector3.down, Vector3.forward) * new Vector3(a_vertexOffset.x - outlineOffset, -a_vertexOffset.y, a_vertexOffset.z - outlineOffset));
        BottomOutline.SetPosition(3, Quaternion.LookRotation(Vector3.down, Vector3.forward) * new Vector3(-(a_vertexOffset.x - outlineOffset), -a_vertexOffset.y, a_vertexOffset.z - outlineOffset));
    }

    /// <summary>
    /// Any previous sprites are destroyed first. A null list therefore leaves the platform with no
    /// sprites.
    /// </summary>
    private void UpdateSprites(List<SpriteEnvironmentData> a_sprites, Vector3 a_vertexOffset, Vector2 a_scale, EnvironmentData a_environmentData)
    {
        ClearSprites();

        if (a_sprites != null)
        {
            m_spriteFilters.Capacity = a_sprites.Count;
            m_spriteMeshes.Capacity = a_sprites.Count;

            // All sprites are created before any is updated. Because ClearSprites emptied both
            // lists, index i here matches a_sprites[i].
            for (int i = 0; i < a_sprites.Count; i++)
            {
                CreateSprite();
            }

            for (int i = 0; i < a_sprites.Count; i++)
            {
                UpdateSprite(m_spriteFilters[i], m_spriteMeshes[i], a_sprites[i], a_vertexOffset, a_scale, a_environmentData);
            }
        }
    }

    /// <summary>
    /// Sprite meshes are clones owned by this component, so they are destroyed explicitly along
    /// with the sprite objects. The null checks skip entries already destroyed elsewhere.
    /// </summary>
    private void ClearSprites()
    {
        foreach (Mesh mesh in m_spriteMeshes)
        {
            if (mesh != null)
            {
                DestroyImmediate(mesh);
            }
        }

        m_spriteMeshes.Clear();

        foreach (MeshFilter filter in m_spriteFilters)
        {
            if (filter != null)
            {
                DestroyImmediate(filter.gameObject);
            }
        }

        m_spriteFilters.Clear();
    }

    /// <summary>
    /// Appends one filter and one mesh together, which keeps the two lists the same length.
    /// </summary>
    private void CreateSprite()
    {
        MeshFilter meshFilter = Instantiate(SpritePrefab, SpriteParent);
        m_spriteFilters.Add(meshFilter);
        meshFilter.gameObject.SetActive(true);

        Mesh mesh = Instantiate(Quad);
        m_spriteMeshes.Add(mesh);
    }

    /// <summary>
    /// PlacementOffset scales the half extents per axis. Example: half extents (2,1,0.5) with
    /// PlacementOffset (0,1,-1) give offset (0,1,-0.5). A non-null a_environmentData also gives the
    /// sprite the platform material.
    /// </summary>
    private void UpdateSprite(MeshFilter a_filter, Mesh a_mesh, SpriteEnvironmentData a_spriteData, Vector3 a_vertexOffset, Vector2 a_scale, EnvironmentData a_environmentData)
    {
        Vector3 offset = Vector3.Scale(a_vertexOffset, a_spriteData.PlacementOffset);
        Vector2 dimensions = a_spriteData.CalculateDimensions(a_scale);
        Rect rect = a_spriteData.GetRect(offset, dimensions);

        // Every sprite vertex takes its depth from the z of the placement offset.
        UpdateSpriteVertices(a_mesh, rect, offset.z, a_spriteData.Rotation);
        UpdateSpriteUVs(a_mesh, a_spriteData);

        a_mesh.RecalculateBounds();

        a_filter.mesh = a_mesh;

        if (a_environmentData != null)
        {
            a_filter.GetComponent<MeshRenderer>().material = a_environmentData.PlatformMaterial;
        }
    }

    /// <summary>
    /// The Z rotation is applied to positions in platform space, so it turns the rect about the
    /// platform centre, not about the rect's own centre. The corner order matches UpdateSpriteUVs.
    /// </summary>
    private void UpdateSpriteVertices(Mesh a_mesh, Rect a_rect, float a_zPos, float a_rotation)
    {
        Quaternion rotation = Quaternion.Euler(0.0f, 0.0f, a_rotation);
        Vector3[] vertices = new Vector3[4];

        vertices[0] = rotation * new Vector3(a_rect.xMin, a_rect.yMax, a_zPos);
        vertices[1] = rotation * new Vector3(a_rect.xMax, a_rect.yMin, a_zPos);
        vertices[2] = rotation * new Vector3(a_rect.xMin, a_rect.yMin, a_zPos);
        vertices[3] = rotation * new Vector3(a_rect.xMax, a_rect.yMax, a_zPos);

        a_mesh.vertices = vertices;
    }

    private void UpdateSpriteUVs(Mesh a_mesh, SpriteEnvironmentData a_spriteData)
    {
        Vector2[] uvs = new Vector2[4];

        uvs[0] = new Vector2(a_spriteData.UVRect.xMin, a_spriteData.UVRect.yMax);
        uvs[1] = new Vector2(a_spriteData.UVRect.xMax, a_spriteData.UVRect.yMin);
        uvs[2] = new Vector2(a_spriteData.UVRect.xMin, a_spriteData.UVRect.yMin);
        uvs[3] = new Vector2(a_spriteData.UVRect.xMax, a_spriteData.UVRect.yMax);

        a_mesh.uv = uvs;
    }

    /// <summary>
    /// Only the first contact from a wheel-layer object counts. The latch is set even when no sound
    /// plays. If no "Wheel" layer is defined, NameToLayer returns -1 and nothing matches.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (m_carLandedOnPlatform)
            return;

        int wheelLayer = LayerMask.NameToLayer("Wheel");

        if (collision.gameObject.layer == wheelLayer)
        {
            const float MOVE_DISTANCE_CUTOFF = 1.0f;

            // A ray that hits no road reports a distance of 0, which is below the cutoff, so no
            // sound plays.
            float heightAboveRoad = this.HeightAboveRoad();

            if(heightAboveRoad > MOVE_DISTANCE_CUTOFF)
            {
                m_audioPlayer.Play(0);
            }

            m_carLandedOnPlatform = true;
        }
    }

    private float HeightAboveRoad()
    {
        LayerMask roadLayerMask = LayerMask.GetMask(GameConstants.ROADMASK);
        // The ray starts at the platform's pivot and points along its local down axis with no
        // length limit. It only hits colliders on the road layer mask.
        var hit = Physics2D.Raycast(transform.position, -transform.up, Mathf.Infinity, roadLayerMask);

        return hit.distance;
    }

    #endregion //PRIVATE_FUNCTIONS
}
