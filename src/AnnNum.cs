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
        StartCoroutine(JustActiveCube((int)i));
    }
    IEnumerator JustActiveCube(int curCubeValue)
    {
        yield return new WaitForSeconds(0f);
        int now = annObjsList.Count - curCubeValue;
        if (now > 0)
        {
            for (float j = 0; j < now; j++)
            {
                ReduceCube();
            }
        }
        else if (now < 0)
        {
            for (float j = 0; j > now; j--)
            {
                AddCube();
            }
        }
    }

    private void ReduceCube()
    {
        if (annObjsList.Count == 0)
        {
            return;
        }
        int index = Random.Range(0, annObjsList.Count);
        GameObject temp = annObjsList[index].gameObject;

        if (!annList.Contains(temp))
        {
            annList.Add(temp);
        }
        annObjsList.Remove(temp);
        temp.SetActive(false);
    }

    private void AddCube()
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
