/*
 * Holds the single current selection and recolours it through ButSpriteMgr. Passing a new object
 * moves the highlight to it, and passing the selected object again deselects it. After either
 * case, NoteCtrl refreshes the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectModelMgr : MonoBehaviour
{
    GameObject selectObj;
    ButSpriteMgr butSpriteMgrScript;

    void Start()
    {
        butSpriteMgrScript = AppMgr.Self.ButSpriteMgrScript;
    }

    public void SetSelectObj(GameObject obj)
    {
        if (selectObj != null)
        {
            if (selectObj != obj)
            {
                butSpriteMgrScript.SetSelectOldColor(selectObj);
                selectObj = obj;
                butSpriteMgrScript.SetSelectColor(selectObj);
            }
            else
            {
                butSpriteMgrScript.SetSelectOldColor(selectObj);
                // These Refresh calls run before selectObj is cleared because both read the
                // selection to show it again and make it Opaque.
                AppMgr.Self.HideSelectCtrlScript.Refresh();
                AppMgr.Self.FadeSelectCtrlScript.Refresh();
                selectObj = null;
            }
        }
        else
        {
            selectObj = obj;
            butSpriteMgrScript.SetSelectColor(selectObj);
        }
        NoteCtrl.Self.RefreshLabel(selectObj);
    }
    public GameObject GetSelectObj()
    {
        return selectObj;
    }
}
