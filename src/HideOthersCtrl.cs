/*
 * Toggles the visibility of every registered model by activating or deactivating its GameObject. A
 * click flips the HideOthers button's IsClickBut flag. While the flag is set, every object in
 * ModelsMgr's list is deactivated; when it is cleared, all of them are reactivated.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class HideOthersCtrl : MonoBehaviour
{
    GameObject hideOthersBut;
    void Start()
    {
        hideOthersBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.HideOthers);
        hideOthersBut.GetComponent<Button>().onClick.AddListener(HideOthersBut);
    }

    public void HideOthersBut()
    {
        hideOthersBut.GetComponent<ButStateEvent>().IsClickBut = !hideOthersBut.GetComponent<ButStateEvent>().IsClickBut;
        HideOthers();
    }

    void HideOthers()
    {
        bool nEnable = hideOthersBut.GetComponent<ButStateEvent>().IsClickBut;
        if (nEnable)
        {
            HideAllModelsCtrl(false);
        }
        else
        {
            HideAllModelsCtrl(true);
        }
        // Reapplies the HideSelect state afterwards, so the selection shows again while the others
        // are hidden unless HideSelect is pressed. It also hides the selection again after a bulk
        // reactivation.
        HideSelectModelsCtrl();
    }

    void HideAllModelsCtrl(bool enable)
    {
        List<GameObject> nBonesObj = ModelsMgr.Self.GetBonesList();
        for (int i = 0; i < nBonesObj.Count; i++)
        {
            nBonesObj[i].SetActive(enable);
        }
    }
    void HideSelectModelsCtrl()
    {
        GameObject selectModel = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectModel != null)
        {
            GameObject hideSelectBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.HideSelect);
            bool isHide = hideSelectBut.GetComponent<ButStateEvent>().IsClickBut;
            if (isHide)
            {
                selectModel.SetActive(false);
            }
            else
            {
                selectModel.SetActive(true);
            }
        }
    }

    public void Refresh()
    {
        // Clears the toggle and reactivates every registered object, whatever the HideSelect state
        // is.
        hideOthersBut.GetComponent<ButStateEvent>().IsClickBut = false;
        HideAllModelsCtrl(true);
    }
}
