/*
 * Creates note widgets from RemarksPrefab under RemarksParent and keeps them in a list that sets
 * their stacking order. Each widget sits 35 units below the one before it, starting from (-620,
 * 284). Order stacks them again after a removal so that no gap is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewRemarks : Singleton<NewRemarks>
{
    public Transform RemarksParent;
    public GameObject RemarksPrefab;

    List<GameObject> remarksList = new List<GameObject>();

    Vector3 pos = new Vector3(-620,284,0f);
    Vector3 scale = new Vector3(1.04f,1.04f,1.04f);
    public void ClickNewRemarks()
    {
        GameObject newRemarks = Instantiate(RemarksPrefab);
        newRemarks.transform.SetParent(RemarksParent);
        newRemarks.transform.localPosition = pos;
        newRemarks.transform.localEulerAngles = Vector3.zero;
        newRemarks.transform.localScale = scale;
        remarksList.Add(newRemarks);
        // Offsets by list position after adding, so the third widget lands at y = 284 - 2 * 35 =
        // 214.
        newRemarks.transform.localPosition = new Vector3(newRemarks.transform.localPosition.x,
            newRemarks.transform.localPosition.y - (remarksList.Count-1)*35, newRemarks.transform.localPosition.z);
    }

    public void ClearRemarks()
    {
        for(int i=0;i<remarksList.Count;i++)
        {
            GameObject temp = remarksList[i];
            Destroy(temp);
        }
        remarksList.Clear();
    }

    public void Order()
    {
        for(int i=0;i<remarksList.Count;i++)
        {
            GameObject temp = remarksList[i];
            temp.transform.localPosition = new Vector3(pos.x, pos.y - i * 35, pos.z);
        }
    }
    public void RemoveRemarks(GameObject remarks)
    {
        remarksList.Remove(remarks);
    }
}
