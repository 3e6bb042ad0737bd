/*
 * Handles mouse input on the model each frame. Right-drag rotates the model and the rotation gizmo
 * by the same world-space amounts, the scroll wheel grows or shrinks the scale evenly on all axes,
 * and middle-drag moves the model in a plane at its current depth from the camera. After each
 * change it calls AnnMgr's JudgeMove.
 */
using UnityEngine;

public class ModelsControl : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject rotGizmo;

    /// <summary>
    /// rotValue is in degrees per unit of mouse axis. scaleValue is added or taken away on every
    /// frame the wheel axis is nonzero, unless taking it away would leave less than half a step.
    /// </summary>
    public float rotValue = 5;
    public float scaleValue = 0.1f;

    Quaternion rotation = Quaternion.Euler(new Vector3(30,0,0));

    void Update()
    {
        var vec = Camera.main.transform.forward;
        vec.Normalize();

        if (Input.GetMouseButton(1))
        {
            // Each axis is the camera's forward vector crossed with world right or world up. For a
            // camera facing +Z, Mouse X turns about (0,1,0) and Mouse Y about (-1,0,0).
            var vec1 = Vector3.Cross(vec, Vector3.right);
            transform.Rotate(vec1, Input.GetAxis("Mouse X") * -rotValue, Space.World);
            rotGizmo.transform.Rotate(vec1, Input.GetAxis("Mouse X") * -rotValue, Space.World);
            var vec2 = Vector3.Cross(vec, Vector3.up);
            transform.Rotate(vec2, Input.GetAxis("Mouse Y") * -rotValue , Space.World);
            rotGizmo.transform.Rotate(vec2, Input.GetAxis("Mouse Y") * -rotValue, Space.World);
            Singleton<AnnMgr>.Self.JudgeMove();
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0 && transform.localScale.x - scaleValue > scaleValue / 2)
        {
            // The same step goes onto every axis; with scaleValue 0.1, a scale of 1 becomes 0.9
            // after one frame of downward scroll. A step that would leave less than half a step is
            // not taken, so the model neither vanishes nor turns inside out.
            transform.localScale = new Vector3(transform.localScale.x - scaleValue, transform.localScale.y - scaleValue, transform.localScale.z - scaleValue);
            Singleton<AnnMgr>.Self.JudgeMove();
        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            transform.localScale = new Vector3(transform.localScale.x + scaleValue, transform.localScale.y + scaleValue, transform.localScale.z + scaleValue);
            Singleton<AnnMgr>.Self.JudgeMove();
        }
        if (Input.GetMouseButtonDown(2))
        {
            // On press, the model's screen depth and its offset from the cursor's world point are
            // recorded, so the model does not jump to the cursor when dragging starts.
            screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
            Singleton<AnnMgr>.Self.JudgeMove();
        }

        if (Input.GetMouseButton(2))
        {
            // Reusing the depth captured on press keeps the model in a plane parallel to the
            // screen, and adding the offset keeps the original grab point under the cursor.
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
            Singleton<AnnMgr>.Self.JudgeMove();
        }
    }
}
