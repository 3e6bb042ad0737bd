/*
 * Builds annotations from mouse input. StartAnnotation makes a root under the clicked object,
 * holding a line, a point marker and a canvas. It then runs DrawLines, which moves the line's end
 * to endPos every frame while isDrawing is true. SetEndPos supplies endPos from outside.
 * EndAnnotation adds a text field and a LineEndPos marker at that end and attaches AnnMove. It
 * then clears the current references. The cur* fields and endPos are shared between these steps,
 * so a start must come before its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Annotation : Singleton<Annotation>
{

    [HideInInspector]
    public ButState annButState;
    //备份父物体
    [HideInInspector]
    public List<GameObject> highestParentObjList = new List<GameObject>();
    //当前线
    private LineRenderer curLineRenderer;
    //当前线父物体
    private GameObject curHighestParentObj;
    //当前画布
    private GameObject curCanvasObj;
    //当前输入框物体
    private GameObject curInputFieldObj;
    private Vector3 endPos = Vector3.zero;
    private bool isDrawing;
    private bool isRightInputField;
    private GameObject annotationParent;

    void Start()
    {
        annButState = ButsMgr.Self.GetAnnBut().GetComponent<ButState>();
        annotationParent = OtherModelsMgr.Self.GetModelParent();
    }

    public void StartAnnotation(GameObject hitObj, Vector3 hitPos)
    {
        // Clicks are ignored unless the annotation button state is on.
        if (annButState.IsClick == false)
        {
            return;
        }
        // The root must exist first, because the line, marker and canvas are all parented to it.
        InstHighestParentObj(hitObj, hitPos);
        InstLine();
        InstPointObj(hitPos);
        InstCanvas();
        // Both ends start at the hit point, so the line begins with zero length.
        curLineRenderer.SetPosition(0, hitPos);
        curLineRenderer.SetPosition(1, hitPos);
        isDrawing = true;
        StartCoroutine(DrawLines());
    }

    public IEnumerator DrawLines()
    {
        while (isDrawing)
        {
            yield return new WaitForEndOfFrame();
            // EndAnnotation can run while this loop waits and null the line. The check skips that
            // last update.
            if (curLineRenderer != null)
                curLineRenderer.SetPosition(1, endPos);
        }
    }

    public void EndAnnotation()
    {
        if (curLineRenderer == null)
        {
            return;
        }
        isDrawing = false;
        // The field needs curCanvasObj and curLineRenderer, so it is made before they are cleared
        // below.
        InstInputField();
        InstLineEndPos();
        // AnnMove finds the LineEndPos child and the input field in its Start, so both are created
        // first.
        curHighestParentObj.AddComponent<AnnMove>();
        // After these are cleared, a repeated EndAnnotation returns early until the next
        // StartAnnotation.
        curLineRenderer = null;
        curHighestParentObj = null;
    }

    private GameObject InstHighestParentObj(GameObject hitObj, Vector3 hitPos)
    {
        curHighestParentObj = Instantiate(Resources.Load("Empty"), hitPos, Quaternion.identity) as GameObject;
        curHighestParentObj.transform.SetParent(hitObj.transform);
        highestParentObjList.Add(curHighestParentObj);
        return curHighestParentObj;
    }

    private void InstPointObj(Vector3 hitPos)
    {
        var curObj = Instantiate(Resources.Load("AnnPoit"), hitPos, Quaternion.identity) as GameObject;
        curObj.transform.SetParent(curHighestParentObj.transform);
    }

    private void InstCanvas()
    {
        curCanvasObj = Instantiate(Resources.Load("AnnCanvas")) as GameObject;
        curCanvasObj.transform.SetParent(curHighestParentObj.transform);
    }

    //实例化Line
    private GameObject InstLine()
    {
        GameObject curLine = Instantiate(Resources.Load("Line")) as GameObject;
        curLineRenderer = curLine.GetComponent<LineRenderer>();
        curLineRenderer.transform.SetParent(curHighestParentObj.transform);
        return curLine;
    }

    public GameObject InstInputField()
    {
        var startPos = curLineRenderer.GetPosition(0);
        string fieldPath;
        // The side is picked by world x. A start at x 1 and an end at x 3 picks the right prefab,
        // and equal x picks the left one.
        if (endPos.x > startPos.x)
        {
            isRightInputField = true;
            fieldPath = "AnnInputFieldRight";
        }
        else
        {
            isRightInputField = false;
            fieldPath = "AnnInputFieldLeft";
        }
        curInputFieldObj = Instantiate(Resources.Load(fieldPath), Vector3.up, Quaternion.identity) as GameObject;
        curInputFieldObj.transform.SetParent(curCanvasObj.transform);
        curInputFieldObj.transform.position = endPos;
        curInputFieldObj.transform.LookAt(Camera.main.transform);
        // Focuses the new field so text can be typed at once.
        curInputFieldObj.GetComponent<InputField>().ActivateInputField();
        return curInputFieldObj;
    }

    public void InstLineEndPos()
    {
        GameObject g = new GameObject("LineEndPos");
        g.transform.position = endPos;
        g.transform.SetParent(curHighestParentObj.transform);
    }

    public void JudgeMove()
    {
        // Passing true includes inactive children, so hidden annotations are moved too.
        AnnMove[] annMove = annotationParent.GetComponentsInChildren<AnnMove>(true);
        for (int i = 0; i < annMove.Length; i++)
        {
            annMove[i].Move();
        }
    }

    public bool GetIsDrawing()
    {
        return isDrawing;
    }
    public void SetEndPos(Vector3 pos)
    {
        endPos = pos;
    }
}
