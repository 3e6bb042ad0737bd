/*
 * Tests the cut tool and the geometry under it. A drag with Cut must replace only the bone under a
 * short stroke with two closed pieces, one on each side of the plane through the camera and the
 * stroke, and Separate must bring that bone back. FastHull.Split must keep each hull on its own
 * side of a plane and cap the cut only when asked. The Triangulator must fill a concave loop with
 * triangles that face the normal it is given. Closed and Normal are the mesh checks these tests
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 13: the cut, and FastHull and the Triangulator under it.
public class CutTests : ExampleTest
{
    // every directed edge (a, b), by position, is matched by an edge (b, a)
    static bool Closed(Mesh m)
    {
        var v = m.vertices;
        var t = m.triangles;
        // Edges are built for each triangle corner i. i - i % 3 is the first corner of its
        // triangle, and (i + 1) % 3 is the next corner, wrapping round. For i = 5 this gives 3 +
        // 0, so corner 5 pairs with corner 3. Edges are compared by position, so split vertices
        // that share a place count as one.
        var e = Enumerable.Range(0, t.Length).Select(i => (v[t[i]], v[t[i - i % 3 + (i + 1) % 3]])).ToList();
        // Each distinct directed edge must occur exactly as often as its reverse. A mesh with no
        // triangles counts as not closed.
        return e.Count > 0 && e.GroupBy(x => x).All(g => g.Count() == e.Count(x => x == (g.Key.Item2, g.Key.Item1)));
    }

    /// <summary>
    /// The cross product is not normalized. Its direction follows the winding, and its length is
    /// twice the triangle's area, which the Triangulator test sums.
    /// </summary>
    static Vector3 Normal(Vector3[] v, int[] t, int i) => Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);

    [Fact]
    public void DragCutsTheBonesUnderTheStrokeIntoTwoClosedPiecesAndSeparateJoinsThem()
    {
        var bone = Find("Models/Rib_1");
        var models = Find("Models").transform;
        // The pieces are children of Models that are not in the bone list, that is, the objects
        // the cut adds.
        List<GameObject> Pieces() => Enumerable.Range(0, models.childCount).Select(i => models.GetChild(i).gameObject)
            .Where(g => !ModelsMgr.Self.GetBonesList().Contains(g)).ToList();
        // a stroke off the model, whose line crosses the femurs, cuts nothing
        Run("click Cut", "mouse 100 259", "press 0", "mouse 300 259", "release 0");
        Assert.Empty(Pieces());
        // a short stroke over Rib_1 alone: Rib_2 on its line beyond an end stays whole
        Vector3 cam = Camera.main.transform.position, p1 = bone.transform.position + Vector3.up * 0.3f, p2 = bone.transform.position - Vector3.up * 0.3f;
        Run(MouseAt(p1), "press 0", MouseAt(p2), "release 0");

        var pieces = Pieces();
        Assert.Equal(2, pieces.Count);
        Assert.False(bone.activeSelf);
        // n is the normal of the plane through the camera and both stroke points. Sorting by the
        // sum of signed distances puts the negative-side piece first.
        var n = Vector3.Cross(p1 - cam, p2 - cam).normalized;
        var sides = pieces.Select(p =>
        {
            Assert.Equal("Rib_1", p.name);
            Assert.True(p.activeSelf);
            var mesh = p.GetComponent<MeshFilter>().sharedMesh;
            Assert.Same(mesh, p.GetComponent<MeshCollider>().sharedMesh);
            Assert.True(Closed(mesh));
            return mesh.vertices.Select(v => Vector3.Dot(p.transform.TransformPoint(v) - cam, n)).ToList();
        }).OrderBy(d => d.Sum()).ToList();
        // Each piece may reach the plane only within 1e-3, which leaves room for its cap, and must
        // extend at least 0.1 past it on its own side.
        Assert.True(sides[0].Max() < 1e-3f && sides[0].Min() < -0.1f);
        Assert.True(sides[1].Min() > -1e-3f && sides[1].Max() > 0.1f);

        Run("click SeparateBut");
        Assert.True(bone.activeSelf);
        // After Separate, every child left under Models is a listed bone, so the pieces are gone.
        Assert.All(Enumerable.Range(0, models.childCount), i => Assert.Contains(models.GetChild(i).gameObject, ModelsMgr.Self.GetBonesList()));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SplitOfABoxKeepsEachHullOnItsSideAndCapsTheCutWhenAsked(bool fillCut)
    {
        var box = Find("Models/Sternum").GetComponent<MeshFilter>().sharedMesh;
        Vector3 o = new Vector3(0.1f, 0.05f, -0.1f), n = new Vector3(1, 2, 3).normalized;
        new FastHull(box).Split(o, n, fillCut, new UvMapper(), out var a, out var b);
        // Hull a must lie on the side n points to, and b on the other side.
        foreach (var (hull, side) in new[] { (a, 1), (b, -1) })
        {
            var m = hull.GetMesh();
            var v = m.vertices;
            var t = m.triangles;
            Assert.All(v, p => Assert.True(Vector3.Dot(p - o, n) * side > -1e-5f));
            // Caps are the triangles whose three corners all lie on the plane, each given by the
            // index of its first corner.
            var caps = Enumerable.Range(0, t.Length / 3).Select(i => 3 * i)
                .Where(i => Enumerable.Range(i, 3).All(k => Math.Abs(Vector3.Dot(v[t[k]] - o, n)) < 1e-5f)).ToList();
            Assert.Equal(fillCut, Closed(m));
            Assert.Equal(fillCut, caps.Count > 0);
            // Each cap faces out of its own hull: against n for a, and along n for b.
            Assert.All(caps, i => Assert.True(Vector3.Dot(Normal(v, t, i), n) * side < 0));
        }
    }

    [Fact]
    public void SplitByAPlaneThatMissesTheBoxKeepsItWhole()
    {
        var box = Find("Models/Sternum").GetComponent<MeshFilter>().sharedMesh;
        // The plane at height 2 with normal up has the whole box on its negative side. So a stays
        // empty and b keeps all 36 indices, which is 12 triangles.
        new FastHull(box).Split(new Vector3(0, 2, 0), Vector3.up, true, new UvMapper(), out var a, out var b);
        Assert.True(a.IsEmpty);
        Assert.Equal(36, b.GetMesh().triangles.Length);
    }

    [Fact]
    public void TriangulatorFillsAConcaveLoopFacingTheNormal()
    {
        // an L of area 4 with a collinear point, in a tilted plane, edges out of order
        Vector3 u = new Vector3(0.6f, 0, 0.8f), w = Vector3.up, o = new Vector3(1, 2, 3);
        float[,] xy = { { 0, 1.5f }, { 0, 0 }, { 2, 0 }, { 2, 1 }, { 1, 1 }, { 1, 3 }, { 0, 3 } };
        var points = Enumerable.Range(0, 7).Select(i => o + u * xy[i, 0] + w * xy[i, 1]).ToList();
        // Pairs run from i + 1 to i for i from 6 down to 0, giving (0,6), (6,5) and so on down to
        // (1,0). The list is one flat run of index pairs.
        var edges = Enumerable.Range(0, 7).Reverse().SelectMany(i => new[] { (i + 1) % 7, i }).ToList();
        foreach (var normal in new[] { Vector3.Cross(u, w), Vector3.Cross(w, u) })
        {
            new Triangulator(points, edges, normal).Fill(out var newEdges, out var tris, out var triEdges);
            var v = points.ToArray();
            // Seven points give 7 - 2 = 5 triangles, with the collinear point kept as a corner.
            // The 4 new edges, 8 indices, are the diagonals that 5 triangles need.
            Assert.Equal(3 * 5, tris.Length);
            Assert.Equal(2 * 4, newEdges.Length);
            Assert.All(Enumerable.Range(0, 5), i => Assert.True(Vector3.Dot(Normal(v, tris, 3 * i), normal) > 1e-4f));
            // u and w are perpendicular unit vectors, so areas in the plane equal the areas in xy.
            // The five halves must add up to the L's 4, to three decimals.
            Assert.Equal(4, Enumerable.Range(0, 5).Sum(i => Normal(v, tris, 3 * i).magnitude / 2), 3);
        }
    }
}
