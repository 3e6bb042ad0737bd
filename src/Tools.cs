/*
 * Tests whether a point lies within a triangle. The first overload builds the normal from the
 * vertex order. The second checks that each edge, taken with the point, turns the same way as that
 * normal.
 */
using UnityEngine;

public static class Tools {

    public static bool IsPointInsideTriangle(ref Vector3 point, ref Vector3 triangle0, ref Vector3 triangle1, ref Vector3 triangle2)
    {
        Vector3 triangleNormal = Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0);
        return IsPointInsideTriangle(ref point, ref triangle0, ref triangle1, ref triangle2, ref triangleNormal);
    }
    public static bool IsPointInsideTriangle(ref Vector3 point, ref Vector3 triangle0, ref Vector3 triangle1, ref Vector3 triangle2, ref Vector3 triangleNormal)
    {
        //三点共线，没有面积
        if (Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0) == Vector3.zero)
        {
            return false;
        }

        Vector3 p_tri0Vec = triangle0 - point;
        Vector3 p_tri1Vec = triangle1 - point;
        Vector3 p_tri2Vec = triangle2 - point;
        //面外点
        if (Vector3.Dot(Vector3.Cross(p_tri0Vec, p_tri1Vec), triangleNormal) < 0 ||
            Vector3.Dot(Vector3.Cross(p_tri1Vec, p_tri2Vec), triangleNormal) < 0 ||
            Vector3.Dot(Vector3.Cross(p_tri2Vec, p_tri0Vec), triangleNormal) < 0)

        {
            return false;
        }
        return true;
    }
}
