/*
 * While IsCut is set, a left-button stroke on screen cuts bones. The press stores the start
 * position and the release calls Cut. Cut casts rays along the stroke to collect bone
 * MeshColliders under the model parent. It splits each one with FastHull by the plane through the
 * camera and the stroke, then makes two pieces from the halves.
 */
using System.Collections.Generic;
using UnityEngine;

public class MouseSplit : Singleton<MouseSplit>
{
    //是否处于切割状态
    public bool IsCut;
    private Vector3 startPos;

    void Update()
    {
        if (!IsCut)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Cut(startPos, Input.mousePosition);
        }
    }

    //相机和屏幕上的划线确定切割平面，切开划线经过的每个骨骼
    private void Cut(Vector3 start, Vector3 end)
    {
        Camera cam = Camera.main;
        Vector3 camPos = cam.transform.position;
        // Both points lie 1 unit in front of the camera; together with camPos they fix the plane.
        Vector3 startWorld = cam.ScreenToWorldPoint(new Vector3(start.x, start.y, 1));
        Vector3 endWorld = cam.ScreenToWorldPoint(new Vector3(end.x, end.y, 1));
        List<MeshCollider> models = new List<MeshCollider>(OtherModelsMgr.Self.GetModelParent().GetComponentsInChildren<MeshCollider>());
        List<MeshCollider> colliders = new List<MeshCollider>();
        //沿划线每隔几个像素从相机发射线，收集碰到的骨骼
        int steps = (int)((end - start).magnitude / 4) + 1;
        for (int i = 0; i <= steps; i++)
        {
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(Vector3.Lerp(start, end, (float)i / steps)), out hit))
            {
                MeshCollider collider = hit.collider as MeshCollider;
                // Only MeshColliders under the model parent count, each once; a hit that is not a
                // MeshCollider becomes null and is skipped.
                if (models.Contains(collider) && !colliders.Contains(collider))
                {
                    colliders.Add(collider);
                }
            }
        }
        for (int i = 0; i < colliders.Count; i++)
        {
            //平面换到骨骼的局部空间（含缩放）
            Transform bone = colliders[i].transform;
            Vector3 localPoint = bone.InverseTransformPoint(camPos);
            // A zero-length stroke gives a zero normal, so every distance is 0 and everything
            // falls into A. B is then empty and the bone is skipped.
            Vector3 localNormal = Vector3.Cross(bone.InverseTransformPoint(startWorld) - localPoint, bone.InverseTransformPoint(endWorld) - localPoint);
            IHull resultA, resultB;
            new FastHull(bone.GetComponent<MeshFilter>().sharedMesh).Split(localPoint, localNormal, true, new UvMapper(), out resultA, out resultB);
            if (resultA.IsEmpty || resultB.IsEmpty)
            {
                continue;
            }
            CreatePiece(bone, resultA.GetMesh());
            CreatePiece(bone, resultB.GetMesh());
            // Original bones in the bones list are hidden; any other cut object, such as an
            // earlier piece, is destroyed.
            if (ModelsMgr.Self.GetBonesList().Contains(bone.gameObject))
            {
                bone.gameObject.SetActive(false);
            }
            else
            {
                Destroy(bone.gameObject);
            }
        }
    }

    //切块：骨骼的复制（名字、标签、材质相同），网格为切开后的一半
    private void CreatePiece(Transform bone, Mesh mesh)
    {
        // A piece keeps the bone's name, tag, parent and transform, so a later stroke can cut it
        // again.
        GameObject piece = new GameObject(bone.name);
        piece.tag = bone.tag;
        piece.transform.SetParent(bone.parent, false);
        piece.transform.localPosition = bone.localPosition;
        piece.transform.localRotation = bone.localRotation;
        piece.transform.localScale = bone.localScale;
        piece.AddComponent<MeshFilter>().sharedMesh = mesh;
        piece.AddComponent<MeshRenderer>().sharedMaterials = bone.GetComponent<MeshRenderer>().sharedMaterials;
        piece.AddComponent<MeshCollider>().sharedMesh = mesh;
    }
}
