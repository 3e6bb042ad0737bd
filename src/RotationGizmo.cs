/*
 * Sets the model and the gizmo to the same absolute world Euler rotation, which replaces any
 * rotation built up by dragging.
 */
using UnityEngine;

public class RotationGizmo : MonoBehaviour
{
    [Header("旋转标志")]
    public Transform rotationGizmo;

    [Header("整体模型")]
    public Transform models;

    public void RotCtrl(Vector3 rot)
    {
        models.transform.eulerAngles = rot;
        rotationGizmo.transform.eulerAngles = rot;
    }
}
