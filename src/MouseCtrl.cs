/*
 * Casts a ray from the mouse up to 100 units each frame. A left click on an ActiveModel collider
 * starts an annotation, and a click on an InputField collider focuses that field. Delete over an
 * InputField removes its annotation. The line end follows the mouse only while the ray hits
 * nothing during drawing, and only a click on empty space ends the annotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseCtrl : MonoBehaviour
{
    private Vector3 hitPoint;
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out var hitinfo, 100f))
        {
            if (Input.GetMouseButtonDown(0))
            {
                switch (hitinfo.collider.tag)
                {
                    case "ActiveModel":
                        hitPoint = hitinfo.point;
                        Annotation.Self.StartAnnotation(hitinfo.collider.gameObject, hitPoint);
                        // Sets the first end point, which lies at the hit point.
                        MouseScreenPos();
                        break;
                    case "InputField":
                        hitinfo.collider.GetComponent<InputField>().ActivateInputField();
                        break;
                }
            }
            if (hitinfo.collider.CompareTag("InputField") && Input.GetKeyDown(KeyCode.Delete))
            {
                // An Annotation-made field sits under its canvas, which sits under the root. So
                // the grandparent is the root, and it is also dropped from the shared list.
                var curObj = hitinfo.collider.transform.parent.parent.gameObject;
                Annotation.Self.highestParentObjList.Remove(curObj); 
                Destroy(curObj);
            }
        }
        //如果不点击物体的话，就对线的末尾发生变化
        else if (Annotation.Self.GetIsDrawing())
        {
            if (Input.GetMouseButtonDown(0))
            {
                Annotation.Self.EndAnnotation();
            }
            MouseScreenPos();
        }
    }

    //线的末端发生改变
    private void MouseScreenPos()
    {
        var pointScreenPos = Camera.main.WorldToScreenPoint(hitPoint);
        // Keeps the start point's screen depth, so the end stays as far from the camera as the
        // start point.
        var screenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, pointScreenPos.z);
        var endPos = Camera.main.ScreenToWorldPoint(screenPos);
        Annotation.Self.SetEndPos(endPos);
    }
}
