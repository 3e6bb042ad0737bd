/*
 * Split cuts a hull by a local-space plane into two result hulls.
 */
using UnityEngine;

public interface IHull
{
	bool IsEmpty { get; }
	Mesh GetMesh();
	void Split(Vector3 localPointOnPlane, Vector3 localPlaneNormal, bool fillCut, UvMapper uvMapper, out IHull resultA, out IHull resultB);
}
