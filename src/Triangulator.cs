/*
 * Fills a cut with triangles that face planeNormal: edges, given as point index pairs, are walked
 * into closed loops, and each loop of three or more points is cut into triangles by ear clipping.
 * Fill lists the edges at each point, marks edges as it walks them, and hands each closed loop,
 * with the edge number of each side, to ClipLoop. ClipLoop adds one diagonal per clipped ear and
 * records each triangle with its three edge numbers through AddTriangle. Output gathers in
 * instance lists that nothing clears, so a second Fill on the same instance returns the earlier
 * results again as well.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 切口补面：把边连成环，每个环用耳切法分成朝planeNormal的三角形
 */
public class Triangulator : ITriangulator
{
    IList<Vector3> points;
    /// <summary>
    /// Edge e joins points edges[2e] and edges[2e+1]; an odd trailing entry is ignored, since
    /// edgeCount rounds down.
    /// </summary>
    IList<int> edges;
    Vector3 planeNormal;

    /// <summary>
    /// Diagonals as point index pairs; pair k is edge number edgeCount + k, so triangle edge
    /// numbers can run past the input edges.
    /// </summary>
    List<int> newEdges = new List<int>();
    List<int> triangles = new List<int>();
    /// <summary>
    /// Three edge numbers per triangle; edge i of a triangle joins its vertex i to vertex i+1,
    /// wrapping.
    /// </summary>
    List<int> triangleEdges = new List<int>();

    public Triangulator(IList<Vector3> points, IList<int> edges, Vector3 planeNormal)
    {
        this.points = points;
        this.edges = edges;
        this.planeNormal = planeNormal.normalized;
    }

    public void Fill(out int[] newEdges, out int[] newTriangles, out int[] newTriangleEdges)
    {
        // 每个点连着的边
        int edgeCount = edges.Count / 2;
        List<int>[] links = new List<int>[points.Count];
        for (int i = 0; i < points.Count; i++)
        {
            links[i] = new List<int>();
        }
        // Each edge is listed at both ends, so links[p] holds every edge touching p.
        for (int e = 0; e < edgeCount; e++)
        {
            links[edges[2 * e]].Add(e);
            links[edges[2 * e + 1]].Add(e);
        }

        // Marking edges keeps each edge in at most one walk, so a loop is clipped once, although
        // every one of its edges starts a pass of this loop.
        bool[] used = new bool[edgeCount];
        for (int e = 0; e < edgeCount; e++)
        {
            if (used[e])
            {
                continue;
            }
            // 沿边走成一个环：loop[k]到loop[k+1]的边是sides[k]
            List<int> loop = new List<int>();
            List<int> sides = new List<int>();
            int start = edges[2 * e];
            int current = start;
            int edge = e;
            // At each point the first unused edge in links order is taken; the walk ends on
            // reaching start again or at a point with no unused edge.
            while (edge >= 0)
            {
                used[edge] = true;
                loop.Add(current);
                sides.Add(edge);
                current = edges[2 * edge] == current ? edges[2 * edge + 1] : edges[2 * edge];
                edge = -1;
                if (current != start)
                {
                    foreach (int next in links[current])
                    {
                        if (!used[next])
                        {
                            edge = next;
                            break;
                        }
                    }
                }
            }
            // A walk ending away from start is an open chain and is dropped, as is a closed walk
            // of two points (edges 0-1 and 1-0); their edges stay marked.
            if (current == start && loop.Count >= 3)
            {
                ClipLoop(loop, sides, edgeCount);
            }
        }

        newEdges = this.newEdges.ToArray();
        newTriangles = triangles.ToArray();
        newTriangleEdges = triangleEdges.ToArray();
    }

    /// <summary>
    /// sides[k] is the edge from loop[k] to loop[k+1], wrapping at the end; both lists shrink
    /// together as ears are cut.
    /// </summary>
    void ClipLoop(List<int> loop, List<int> sides, int edgeCount)
    {
        // 环的绕向：与法线同向为正
        Vector3 origin = points[loop[0]];
        // The fan sum from loop[0], projected on the normal, is twice the signed area: for the
        // square (0,0,0), (1,0,0), (1,1,0), (0,1,0) with normal +z both terms are 1, so area is 2
        // and sign +1; zero area also gives +1.
        float area = 0;
        for (int k = 1; k + 1 < loop.Count; k++)
        {
            area += Vector3.Dot(Vector3.Cross(points[loop[k]] - origin, points[loop[k + 1]] - origin), planeNormal);
        }
        float sign = area >= 0 ? 1 : -1;

        int at = 0;
        int misses = 0;
        while (loop.Count > 3)
        {
            int n = loop.Count;
            int prev = (at + n - 1) % n;
            int next = (at + 1) % n;
            // 找不到耳朵时也切一个，保证结束
            if (misses >= n || IsEar(loop, prev, at, next, sign))
            {
                // Next free edge number: with 10 input edges and 2 diagonals already (4 entries),
                // the new one is 12.
                int diagonal = edgeCount + newEdges.Count / 2;
                newEdges.Add(loop[prev]);
                newEdges.Add(loop[next]);
                AddTriangle(loop[prev], loop[at], loop[next], sides[prev], sides[at], diagonal, sign);
                // With at removed, loop[prev] joins loop[next] through the diagonal, which becomes
                // prev's side.
                sides[prev] = diagonal;
                loop.RemoveAt(at);
                sides.RemoveAt(at);
                // The scan resumes at prev, one lower if it lay after the removed slot: at 0 of 5
                // gives prev 4, now index 3.
                at = prev < at ? prev : prev - 1;
                misses = 0;
            }
            else
            {
                at = next;
                misses++;
            }
        }
        // The three remaining points and their sides close the last triangle.
        AddTriangle(loop[0], loop[1], loop[2], sides[0], sides[1], sides[2], sign);
    }

    bool IsEar(List<int> loop, int prev, int at, int next, float sign)
    {
        Vector3 a = points[loop[prev]];
        Vector3 b = points[loop[at]];
        Vector3 c = points[loop[next]];
        // 凸角才是耳朵，共线的点不算
        float turn = Vector3.Dot(Vector3.Cross(b - a, c - b), planeNormal) * sign;
        // Dividing out both side lengths makes this a sine test: the corner must turn with the
        // loop by a sine above 1e-5.
        if (turn <= 1e-5f * (b - a).magnitude * (c - b).magnitude)
        {
            return false;
        }
        // 三角形内(含边上)有别的点不行；落在新对角线ac上的共线点也算在边上
        Vector3 diagonal = c - a;
        for (int i = 0; i < loop.Count; i++)
        {
            if (i == prev || i == at || i == next)
            {
                continue;
            }
            Vector3 point = points[loop[i]];
            if (Tools.IsPointInsideTriangle(ref point, ref a, ref b, ref c))
            {
                return false;
            }
            // along between 0 and |ac|² means the point projects strictly between a and c; the
            // cross test then keeps it within 1e-5·|ac| of that line.
            float along = Vector3.Dot(point - a, diagonal);
            if (along > 0 && along < diagonal.sqrMagnitude &&
                Vector3.Cross(point - a, diagonal).sqrMagnitude <= 1e-10f * diagonal.sqrMagnitude * diagonal.sqrMagnitude)
            {
                return false;
            }
        }
        return true;
    }

    // 三角形(a,b,c)的边依次为ab、bc、ca；反向时存成(a,c,b)
    void AddTriangle(int a, int b, int c, int ab, int bc, int ca, float sign)
    {
        if (sign > 0)
        {
            triangles.AddRange(new int[] { a, b, c });
            triangleEdges.AddRange(new int[] { ab, bc, ca });
        }
        else
        {
            // (a,c,b) has sides ac, cb and ba, so the edge numbers become ca, bc, ab.
            triangles.AddRange(new int[] { a, c, b });
            triangleEdges.AddRange(new int[] { ca, bc, ab });
        }
    }
}
