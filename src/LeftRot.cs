/*
 * Turns this gizmo face black while the mouse is over its collider and restores the colour it had
 * at Start on exit. A click snaps the model and gizmo to Euler (0,-90,0) through RotationGizmo.
 */
using UnityEngine;

public class LeftRot : MonoBehaviour
{
    private Color oldColor;

    void Start()
    {
        oldColor = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    private void OnMouseEnter()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = Color.black;
    }

    private void OnMouseExit()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = oldColor;
    }

    private void OnMouseDown()
    {
        ScriptMgr.Inst.rotationGizmo.RotCtrl(new Vector3(0f,-90,0));
    }
}
