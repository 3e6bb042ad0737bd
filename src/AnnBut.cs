/*
 * Button handlers for annotations. One flips a ButState flag. Another flips it and then shows or
 * hides every annotation root in Annotation's shared list to match. The last destroys every root
 * and empties that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AnnBut :Singleton<AnnBut>
{
    
    public void ClickAnnBut(GameObject chooseUI)
    {
        ButState cur = chooseUI.GetComponent<ButState>();
        cur.IsClick = !cur.IsClick;
    }


    public void Click_Ann_Enable_But(GameObject chooseUI)
    {
        ButState cur = chooseUI.GetComponent<ButState>();
        cur.IsClick = !cur.IsClick;
        List<GameObject> annList = Annotation.Self.highestParentObjList;
        for (int i = 0; i < annList.Count; i++)
        {
            annList[i].SetActive(cur.IsClick);
        }
    }


    public void Click_Ann_Clear_But()
    {
        List<GameObject> curList = Annotation.Self.highestParentObjList;
        for (int i = 0; i < curList.Count; i++)
        {
            Destroy(curList[i]);
        }
        // The list is emptied after the loop so it does not keep references to the destroyed
        // roots.
        curList.Clear();
    }
}
