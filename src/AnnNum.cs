/*
 * Lets a slider set how many annotations stay visible. Each change hides random entries of the
 * inherited annObjsList and moves them into a backup list. Or it restores random entries from that
 * backup. This goes on until the visible count equals the slider value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AnnNum : AnnMgr
{
    private GameObject annNumBut;
    //备份符合要求的物体
    private List<GameObject> annList = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        annNumBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.AnnNumBut);
        annNumBut.GetComponent<Slider>().onValueChanged.AddListener(SliderCtrl);
    }
    public void SliderCtrl(float i)
    {
        // The cast truncates toward zero, so a value of 3.7 becomes 3.
        StartCoroutine(JustActiveAnn((int)i));
    }
    IEnumerator JustActiveAnn(int curAnnValue)
    {
        yield return new WaitForSeconds(0f);
        // A positive difference means too many are shown and a negative one too few. With 10
        // shown, a slider value of 7 gives 3 hides. A value of 12 gives 2 restores, and each
        // restore does nothing once the backup is empty.
        int now = annObjsList.Count - curAnnValue;
        if (now > 0)
        {
            for (int j = 0; j < now; j++)
            {
                ReduceAnn();
            }
        }
        else if (now < 0)
        {
            for (int j = 0; j > now; j--)
            {
                AddAnn();
            }
        }
    }

    private void ReduceAnn()
    {
        if (annObjsList.Count == 0)
        {
            return;
        }
        // The Contains check keeps an object from appearing twice in the backup.
        int index = Random.Range(0, annObjsList.Count);
        GameObject temp = annObjsList[index].gameObject;

        if (!annList.Contains(temp))
        {
            annList.Add(temp);
        }
        annObjsList.Remove(temp);
        temp.SetActive(false);
    }

    private void AddAnn()
    {
        if (annList.Count == 0)
        {
            return;
        }
        int index = Random.Range(0, annList.Count);
        GameObject temp = annList[index];
        if (!annObjsList.Contains(temp))
        {
            annObjsList.Add(temp);
        }
        annList.Remove(temp);
        temp.SetActive(true);
    }
}
