/*
 * Toggles whether the selected model is shown. With no selection, a click is ignored and the flag
 * stays as it is. Otherwise the flag flips, and the selection is deactivated while the flag is set
 * and reactivated when it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideSelectCtrl : MonoBehaviour
{
    GameObject hideSelectBut;
    void Start()
    {
        hideSelectBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.HideSelect);
        hideSelectBut.GetComponent<Button>().onClick.AddListener(HideSelectModelBut);
    }

    public void HideSelectModelBut()
    {
        GameObject selectModel = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectModel == null)
        {
            return;
        }
        hideSelectBut.GetComponent<ButStateEvent>().IsClickBut = !hideSelectBut.GetComponent<ButStateEvent>().IsClickBut;
        HideSelect(selectModel);
    }

    void HideSelect(GameObject selectModel)
    {
        bool nEnable = hideSelectBut.GetComponent<ButStateEvent>().IsClickBut;
        if (nEnable)
        {
            selectModel.SetActive(false);
        }
        else
        {
            selectModel.SetActive(true);
        }
    }
    public void Refresh()
    {
        // SelectModelMgr calls this before dropping the selection, so a hidden object is shown
        // again once it is deselected.
        hideSelectBut.GetComponent<ButStateEvent>().IsClickBut = false;
        GameObject selectModel = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectModel != null)
        {
            selectModel.SetActive(true);
        }
    }

}
