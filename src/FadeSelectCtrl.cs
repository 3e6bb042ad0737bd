/*
 * Toggles the selected model between Fade and Opaque rendering. A click does nothing while nothing
 * is selected. Otherwise it flips the FadeSelect button's IsClickBut flag and sets each of the
 * selection's materials to Fade when the flag is set, or Opaque when it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeSelectCtrl : MonoBehaviour
{
    GameObject fadeSelectBut;
    void Start()
    {
        fadeSelectBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.FadeSelect);
        fadeSelectBut.GetComponent<Button>().onClick.AddListener(FadeSelectModelsBut);
    }

    public void FadeSelectModelsBut()
    {
        GameObject selectModel = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectModel == null)
        {
            return;
        }
        fadeSelectBut.GetComponent<ButStateEvent>().IsClickBut = !fadeSelectBut.GetComponent<ButStateEvent>().IsClickBut;
        FadeSelect(selectModel);
    }

    void FadeSelect(GameObject selectModel)
    {
        bool nEnable = fadeSelectBut.GetComponent<ButStateEvent>().IsClickBut;
        SetModelOpaqueCtrl(selectModel, !nEnable);
    }

    void SetModelOpaqueCtrl(GameObject obj,bool enable)
    {
        Material[] nMaterials = obj.GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < nMaterials.Length; i++)
        {
            MatModeMgr.RenderingMode nMode = enable ? MatModeMgr.RenderingMode.Opaque : MatModeMgr.RenderingMode.Fade;
            MatModeMgr.SetMaterialRenderingMode(nMaterials[i], nMode);
        }
    }

    public void Refresh()
    {
        // SelectModelMgr calls this before it clears its selection, so GetSelectObj still returns
        // the object being deselected, and that object is made Opaque again.
        fadeSelectBut.GetComponent<ButStateEvent>().IsClickBut = false;
        GameObject selectModel = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectModel != null)
        {
            SetModelOpaqueCtrl(selectModel, true);
        }
    }
}
