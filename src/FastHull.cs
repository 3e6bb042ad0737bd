/*
 * Holds a mesh as vertex, normal and uv lists plus triangle indices, and splits it by a plane into
 * two new hulls. Split measures each vertex's signed distance and copies triangles wholly on one
 * side, sharing vertices through per-hull maps. Each crossing triangle is cut into one triangle on
 * the lone vertex's side and two on the other side. Every crossing edge is cut only once, so
 * neighbouring triangles share the cut vertices. With fillCut, the cut segments are gathered as
 * points and edges, triangulated by Triangulator, given UVs by UvMapper, and added to both hulls
 * as caps facing opposite ways.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 可切分的网格：按平面把三角形分到A(法线一侧)和B两边，切口可以补面
 */
public class FastHull : IHull
{
    /// <summary>
    /// Parallel lists: entry i of vertices, normals and uvs describes one vertex. indices holds
    /// three vertex numbers per triangle.
    /// </summary>
    List<Vector3> vertices = new List<Vector3>();
    List<Vector3> normals = new List<Vector3>();
    List<Vector2> uvs = new List<Vector2>();
    List<int> indices = new List<int>();

    public FastHull(Mesh mesh)
    {
        Vector3[] meshVertices = mesh.vertices;
        Vector3[] meshNormals = mesh.normals;
        Vector2[] meshUvs = mesh.uv;
        for (int i = 0; i < meshVertices.Length; i++)
        {
            // Missing normals or uvs become zero, so the three lists stay the same length.
            AddVertex(meshVertices[i],
                i < meshNormals.Length ? meshNormals[i] : Vector3.zero,
                i < meshUvs.Length ? meshUvs[i] : Vector2.zero);
        }
        indices.AddRange(mesh.triangles);
    }

    /// <summary>
    /// Used by Split for its two empty result hulls.
    /// </summary>
    FastHull()
    {
    }

    public bool IsEmpty
    {
        // True when there are no triangles, even if vertices were added.
        get { return indices.Count == 0; }
    }

    public Mesh GetMesh()
    {
        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.normals = normals.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = indices.ToArray();
        return mesh;
    }

    public void Split(Vector3 localPointOnPlane, Vector3 localPlaneNormal, bool fillCut, UvMapper uvMapper, out IHull resultA, out IHull resultB)
    {
        FastHull a = new FastHull();
        FastHull b = new FastHull();
        int count = vertices.Count;
        float[] dist = new float[count];
        int[] mapA = new int[count];
        int[] mapB = new int[count];
        for (int i = 0; i < count; i++)
        {
            // Positive on the normal's side. With the point at the origin and normal (0,1,0),
            // vertex (0,2,0) gives 2; a distance of 0 counts as A below.
            dist[i] = Vector3.Dot(vertices[i] - localPointOnPlane, localPlaneNormal);
            // -1 means the vertex is not yet copied into that hull.
            mapA[i] = -1;
            mapB[i] = -1;
        }

        // 每条被切的边只切一次，键为(A侧顶点, B侧顶点)
        Dictionary<Edge, EdgeHit> hits = new Dictionary<Edge, EdgeHit>();
        // 切口的点按位置合并，线段连成环
        Dictionary<(float, float, float), int> cutPointOf = new Dictionary<(float, float, float), int>();
        List<Vector3> cutPoints = new List<Vector3>();
        List<int> cutEdges = new List<int>();

        for (int t = 0; t < indices.Count; t += 3)
        {
            int i0 = indices[t], i1 = indices[t + 1], i2 = indices[t + 2];
            bool s0 = dist[i0] >= 0, s1 = dist[i1] >= 0, s2 = dist[i2] >= 0;
            if (s0 == s1 && s1 == s2)
            {
                FastHull hull = s0 ? a : b;
                int[] map = s0 ? mapA : mapB;
                hull.indices.Add(Keep(hull, map, i0));
                hull.indices.Add(Keep(hull, map, i1));
                hull.indices.Add(Keep(hull, map, i2));
                continue;
            }

            // 旋转顶点，使单独一侧的顶点在前，保持绕序
            int lone = i0, p = i1, q = i2;
            // Only cyclic rotations are used, so (i2, i0, i1) keeps the winding of (i0, i1, i2).
            // If s0 matches neither neighbour, i0 is already the lone vertex.
            if (s0 == s1)
            {
                lone = i2; p = i0; q = i1;
            }
            else if (s0 == s2)
            {
                lone = i1; p = i2; q = i0;
            }
            bool loneA = dist[lone] >= 0;
            EdgeHit hitP = Hit(lone, p, dist, a, b, mapA, mapB, hits);
            EdgeHit hitQ = Hit(lone, q, dist, a, b, mapA, mapB, hits);

            // 单独的顶点一侧一个三角形，另一侧两个
            int pA = hitP.splitA.index1, qA = hitQ.splitA.index1;
            int pB = hitP.splitB.index1, qB = hitQ.splitB.index1;
            // The lone side gets (lone, cutP, cutQ). The other side gets the quad cutP, p, q, cutQ
            // as two triangles fanned from cutP.
            if (loneA)
            {
                a.AddTriangle(mapA[lone], pA, qA);
                b.AddTriangle(pB, mapB[p], mapB[q]);
                b.AddTriangle(pB, mapB[q], qB);
            }
            else
            {
                b.AddTriangle(mapB[lone], pB, qB);
                a.AddTriangle(pA, mapA[p], mapA[q]);
                a.AddTriangle(pA, mapA[q], qA);
            }

            if (fillCut)
            {
                // Uses A's copies of the cut points; B's copies are at the same positions.
                int pointP = CutPoint(a.vertices[pA], cutPointOf, cutPoints);
                int pointQ = CutPoint(a.vertices[qA], cutPointOf, cutPoints);
                // Leaves out zero-length segments, where both cuts land on one point.
                if (pointP != pointQ)
                {
                    cutEdges.Add(pointP);
                    cutEdges.Add(pointQ);
                }
            }
        }

        if (fillCut && cutEdges.Count > 0)
        {
            Vector3 normal = localPlaneNormal.normalized;
            int[] newEdges, capTriangles, capTriangleEdges;
            new Triangulator(cutPoints, cutEdges, normal).Fill(out newEdges, out capTriangles, out capTriangleEdges);
            Vector2[] capUvs = uvMapper.Map(cutPoints, normal);
            // Cap vertices go after the existing ones, so each cap index is offset by the hull's
            // earlier vertex count.
            int startA = a.vertices.Count;
            int startB = b.vertices.Count;
            for (int i = 0; i < cutPoints.Count; i++)
            {
                // A lies on the +normal side, so its cap normal points the other way, out of A.
                a.AddVertex(cutPoints[i], -normal, capUvs[i]);
                b.AddVertex(cutPoints[i], normal, capUvs[i]);
            }
            // 补面朝+normal：B原样，A反向
            for (int i = 0; i < capTriangles.Length; i += 3)
            {
                b.indices.Add(startB + capTriangles[i]);
                b.indices.Add(startB + capTriangles[i + 1]);
                b.indices.Add(startB + capTriangles[i + 2]);
                a.indices.Add(startA + capTriangles[i]);
                a.indices.Add(startA + capTriangles[i + 2]);
                a.indices.Add(startA + capTriangles[i + 1]);
            }
        }

        resultA = a;
        resultB = b;
    }

    int AddVertex(Vector3 vertex, Vector3 normal, Vector2 uv)
    {
        vertices.Add(vertex);
        normals.Add(normal);
        uvs.Add(uv);
        return vertices.Count - 1;
    }

    // 顶点正好在平面上时切点与它重合，这样的退化三角形不要
    void AddTriangle(int i0, int i1, int i2)
    {
        // Uses exact float comparison, so only points that coincide exactly drop a triangle.
        if (Same(vertices[i0], vertices[i1]) || Same(vertices[i1], vertices[i2]) || Same(vertices[i2], vertices[i0]))
        {
            return;
        }
        indices.Add(i0);
        indices.Add(i1);
        indices.Add(i2);
    }

    static bool Same(Vector3 a, Vector3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    int Keep(FastHull hull, int[] map, int index)
    {
        if (map[index] < 0)
        {
            // Copies a vertex into a hull the first time it is needed and reuses that copy
            // afterwards.
            map[index] = hull.AddVertex(vertices[index], normals[index], uvs[index]);
        }
        return map[index];
    }

    // 切开一条跨平面的边，scalar从A侧顶点量到B侧顶点
    EdgeHit Hit(int i, int j, float[] dist, FastHull a, FastHull b, int[] mapA, int[] mapB, Dictionary<Edge, EdgeHit> hits)
    {
        // The endpoint with distance >= 0 is always indexA. The key is therefore the same
        // whichever order a triangle lists the edge.
        int indexA = dist[i] >= 0 ? i : j;
        int indexB = dist[i] >= 0 ? j : i;
        Edge edge = new Edge(indexA, indexB);
        EdgeHit hit;
        if (!hits.TryGetValue(edge, out hit))
        {
            // The denominator is positive, because dist[indexA] >= 0 > dist[indexB]. With
            // distances 2 and -1, scalar = 2/3, two thirds of the way from the A vertex.
            float scalar = dist[indexA] / (dist[indexA] - dist[indexB]);
            Vector3 vertex = Vector3.Lerp(vertices[indexA], vertices[indexB], scalar);
            Vector3 normal = Vector3.Lerp(normals[indexA], normals[indexB], scalar).normalized;
            Vector2 uv = uvs[indexA] + (uvs[indexB] - uvs[indexA]) * scalar;
            hit.scalar = scalar;
            // Adds one new cut vertex to each hull, both at the same position, normal and uv.
            hit.splitA = new Edge(Keep(a, mapA, indexA), a.AddVertex(vertex, normal, uv));
            hit.splitB = new Edge(Keep(b, mapB, indexB), b.AddVertex(vertex, normal, uv));
            hits.Add(edge, hit);
        }
        return hit;
    }

    static int CutPoint(Vector3 point, Dictionary<(float, float, float), int> cutPointOf, List<Vector3> cutPoints)
    {
        // Keyed by exact coordinates, so only identical positions merge.
        var key = (point.x, point.y, point.z);
        int index;
        if (!cutPointOf.TryGetValue(key, out index))
        {
            index = cutPoints.Count;
            cutPoints.Add(point);
            cutPointOf.Add(key, index);
        }
        return index;
    }
}
