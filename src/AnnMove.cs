using UnityEngine;
using UnityEngine.UI;

public class AnnMove : MonoBehaviour
{
    private Transform curPoitObj;
    private Transform curInputObj;
    private Transform curEndPosObj;
    private LineRenderer curList;

    void Start()
    {
        curPoitObj = transform.Find("AnnPoit(Clone)");
        curEndPosObj = transform.Find("LineEndPos");
        curList = transform.GetComponentInChildren<LineRenderer>();
        curInputObj = transform.GetComponentInChildren<InputField>().transform;
    }
    public void Move()
    {
        MoveAnnText();
    }
    private void MoveAnnText()
    {
        if (!curInputObj)
        {
            return;
        }
        curInputObj.position = curEndPosObj.position;
        curList.SetPosition(0, curPoitObj.position);
        curList.SetPosition(1, curEndPosObj.position);
        curInputObj.LookAt(Camera.main.transform);
    }
}
