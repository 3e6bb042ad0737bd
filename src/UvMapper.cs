/*
 * Projects each point onto two perpendicular axes in the plane of planeNormal and rescales each
 * axis so that the points' bounding box maps to 0..1, returning UVs in point order.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 切面的uv：把点投影到切平面上，按包围范围缩放到0..1
 */
public class UvMapper
{
    public Vector2[] Map(IList<Vector3> points, Vector3 planeNormal)
    {
        Vector3 normal = planeNormal.normalized;
        // Crossing with an axis far from the normal keeps the cross product from vanishing; a
        // mostly-x normal uses up.
        Vector3 helper = Mathf.Abs(normal.x) < 0.9f ? Vector3.right : Vector3.up;
        Vector3 axisU = Vector3.Cross(helper, normal).normalized;
        Vector3 axisV = Vector3.Cross(normal, axisU);

        Vector2[] uvs = new Vector2[points.Count];
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 max = new Vector2(float.MinValue, float.MinValue);
        for (int i = 0; i < points.Count; i++)
        {
            Vector2 uv = new Vector2(Vector3.Dot(points[i], axisU), Vector3.Dot(points[i], axisV));
            uvs[i] = uv;
            min = new Vector2(Mathf.Min(min.x, uv.x), Mathf.Min(min.y, uv.y));
            max = new Vector2(Mathf.Max(max.x, uv.x), Mathf.Max(max.y, uv.y));
        }

        // A zero extent uses 1, so that coordinate becomes 0 for every point instead of dividing
        // by zero.
        float width = max.x - min.x > 0 ? max.x - min.x : 1;
        float height = max.y - min.y > 0 ? max.y - min.y : 1;
        for (int i = 0; i < uvs.Length; i++)
        {
            uvs[i] = new Vector2((uvs[i].x - min.x) / width, (uvs[i].y - min.y) / height);
        }
        return uvs;
    }
}
