/*
 * Toggles translucency for every registered model while keeping the current selection readable. A
 * click flips the FadeOthers button's IsClickBut flag. When the flag is set, every material
 * ModelsMgr collected is switched to Fade; when it is cleared, each is restored to Opaque or
 * Transparent from the render queue recorded at load. The selected object's materials are then set
 * from the FadeSelect button, so they end up Opaque unless FadeSelect is itself pressed.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class FadeOthersCtrl : MonoBehaviour
{
    GameObject fadeOthersBut;
    void Start()
    {
        fadeOthersBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.FadeOthers);
        fadeOthersBut.GetComponent<Button>().onClick.AddListener(FadeOthersModelsBut);
    }

    public void FadeOthersModelsBut()
    {
        fadeOthersBut.GetComponent<ButStateEvent>().IsClickBut = !fadeOthersBut.GetComponent<ButStateEvent>().IsClickBut;
        FadeOthers();
    }

    /// <summary>
    /// Forces the fade on instead of toggling it, so calling this again leaves the other models
    /// faded.
    /// </summary>
    public void SearchFadeOthers()
    {
        fadeOthersBut.GetComponent<ButStateEvent>().IsClickBut = true;
        FadeOthers();
    }

    void FadeOthers()
    {
        bool nEnable = fadeOthersBut.GetComponent<ButStateEvent>().IsClickBut;
        OpaqueAllModelsCtrl(!nEnable);
        // Runs after the bulk pass so that the selection's own setting wins over it.
        SetSelectModelFadeCtrl();

    }

    void SetSelectModelFadeCtrl()
    {
        GameObject selectObj = AppMgr.Self.SelectModelMgrScript.GetSelectObj();
        if (selectObj != null)
        {
            GameObject fadeSelectBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.FadeSelect);
            bool isFade = fadeSelectBut.GetComponent<ButStateEvent>().IsClickBut;
            Material[] nMaterials = selectObj.GetComponent<MeshRenderer>().materials;
            for (int i = 0; i < nMaterials.Length; i++)
            {
                SetSelectMat(nMaterials[i], !isFade);
            }
        }
        
    }

    void OpaqueAllModelsCtrl(bool enable)
    {
        List<Material> mMaterialList = ModelsMgr.Self.GetBonesMaterial();
        for (int i = 0; i < mMaterialList.Count; i++)
        {
            SetModelOpaqueCtrl(mMaterialList[i], enable);
        }
    }

    void SetModelOpaqueCtrl(Material material, bool enable)
    {
        if (!enable)
        {
            MatModeMgr.SetMaterialRenderingMode(material, MatModeMgr.RenderingMode.Fade);
        }
        else
        {
            // The material argument is not used here: every recorded material is reset from its
            // load-time queue. For example, a queue of 2000 (Geometry) gives Opaque, while 2450 or
            // 3000 gives Transparent.
            Dictionary<Material, int> mRenderQueueMap = ModelsMgr.Self.GetBonesMatRender();
            foreach (KeyValuePair<Material, int> item in mRenderQueueMap)
            {
                if (item.Value == (int)UnityEngine.Rendering.RenderQueue.Geometry)
                {
                    MatModeMgr.SetMaterialRenderingMode(item.Key, MatModeMgr.RenderingMode.Opaque);
                }
                else
                {
                    MatModeMgr.SetMaterialRenderingMode(item.Key, MatModeMgr.RenderingMode.Transparent);
                }
            }
        }
    }

    void SetSelectMat(Material material,bool enable)
    {
        MatModeMgr.RenderingMode nMode = enable ? MatModeMgr.RenderingMode.Opaque : MatModeMgr.RenderingMode.Fade;
        MatModeMgr.SetMaterialRenderingMode(material, nMode);
    }

    public void Refresh()
    {
        // Clears the toggle and restores all recorded materials, but does not reapply the
        // selection's settings.
        fadeOthersBut.GetComponent<ButStateEvent>().IsClickBut = false;
        OpaqueAllModelsCtrl(true);
    }
}
