using UnityEngine;
using UnityEngine.UI;

public class SelectModelMgr : MonoBehaviour
{
    GameObject SelectObj;
    ButSpriteMgr butSpriteMgrScript;

    void Start()
    {
        butSpriteMgrScript = AppMgr.Self.ButSpriteMgrScript;
    }

    public void SetSelectObj(GameObject obj)
    {
        if (SelectObj != null)
        {
            if (SelectObj != obj)
            {
                butSpriteMgrScript.SetSelectOldColor(SelectObj);
                SelectObj = obj;
                butSpriteMgrScript.SetSelectColor(SelectObj);
            }
            else
            {
                butSpriteMgrScript.SetSelectOldColor(SelectObj);
                AppMgr.Self.HideSelectCtrlScript.Refresh();
                AppMgr.Self.FadeSelectCtrlScript.Refresh();
                SelectObj = null;
            }
        }
        else
        {
            SelectObj = obj;
            butSpriteMgrScript.SetSelectColor(SelectObj);
        }
        NoteCtrl.Self.RefreshLabel(SelectObj);
    }
    public GameObject GetSelectObj()
    {
        return SelectObj;
    }
}
