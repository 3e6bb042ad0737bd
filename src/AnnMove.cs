/*
 * Keeps one annotation's parts together after its root moves. The label goes to the LineEndPos
 * child, the line is redrawn from the point marker to that end, and the label turns to face the
 * main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnnMove : MonoBehaviour
{
    private Transform curPointObj;
    private Transform curInputObj;
    private Transform curEndPosObj;
    private LineRenderer curLine;

    void Start()
    {
        // Instantiate appends "(Clone)" to a prefab's name, so this finds the marker made from
        // AnnPoit.
        curPointObj = transform.Find("AnnPoit(Clone)");
        curEndPosObj = transform.Find("LineEndPos");
        curLine = transform.GetComponentInChildren<LineRenderer>();
        curInputObj = transform.GetComponentInChildren<InputField>().transform;
    }
    public void Move()
    {
        MoveAnnText();
    }
    private void MoveAnnText()
    {
        // This stays null until Start has run, so an earlier Move call does nothing.
        if (!curInputObj)
        {
            return;
        }
        curInputObj.position = curEndPosObj.position;
        curLine.SetPosition(0, curPointObj.position);
        curLine.SetPosition(1, curEndPosObj.position);
        curInputObj.LookAt(Camera.main.transform);
    }
}
