/*
 * While isHighlightModel is true, each frame casts a ray from the mouse through the main camera.
 * It tints a hovered part tagged ActiveModel green, sets the previously hovered part back to white
 * when the pointer leaves, and hands a left-clicked part to AppMgr's SelectModelMgrScript as the
 * selection. The selected object is never reset here, so its colour is left untouched.
 */
using UnityEngine;

public class HighlightModelsCtrl : MonoBehaviour
{
    /// <summary>
    /// Last part tinted by hover; it is never cleared, so while the ray hits nothing it is reset to
    /// the normal colour again every frame.
    /// </summary>
    private GameObject activeObj;

    public bool isHighlightModel = true;
    /// <summary>
    /// Both tints keep alpha 0.3 and differ only in RGB: white for normal, green for hover.
    /// </summary>
    Color normalColor = new Color(1, 1, 1, 0.3f);
    Color highlightColor = new Color(0, 1, 0, 0.3f);

    void Update()
    {
        if (isHighlightModel)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // The pointer moved onto a different collider, so the old part is restored unless
                // it is the current selection.
                if (activeObj != null && activeObj != hit.collider.gameObject)
                {
                    var obj = Singleton<AppMgr>.Self.SelectModelMgrScript.GetSelectObj();
                    if (activeObj != obj)
                    {
                        SetModelNormalColor(activeObj);
                    }
                }

                // Only parts tagged ActiveModel react, but any collider hit still triggers the
                // reset above.
                if (hit.collider.gameObject.CompareTag("ActiveModel"))
                {
                    var selectObj = Singleton<AppMgr>.Self.SelectModelMgrScript.GetSelectObj();
                    if (selectObj == null || selectObj != hit.collider.gameObject)
                    {
                        activeObj = hit.collider.gameObject;
                        SetModelHighlightColor(activeObj);
                    }

                    // A click makes this part the selection, and from the next frame the guard
                    // above stops it from being tinted green.
                    if (Input.GetMouseButtonDown(0))
                    {
                        var obj = hit.collider.gameObject;
                        Singleton<AppMgr>.Self.SelectModelMgrScript.SetSelectObj(obj);
                    }
                }
            }
            else
            {
                // The ray hit nothing, so the last hovered part is reset, except when it is the
                // selection.
                if (activeObj != null)
                {
                    var selectObj = Singleton<AppMgr>.Self.SelectModelMgrScript.GetSelectObj();
                    if (selectObj != null && activeObj == selectObj)
                    {
                        return;
                    }
                    SetModelNormalColor(activeObj);
                }
            }
        }
    }

    /// <summary>
    /// Renderer.materials gives this renderer its own material instances, so only this part is
    /// recoloured.
    /// </summary>
    private void SetModelNormalColor(GameObject obj)
    {
        var materials = obj.GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].color = normalColor;
        }
    }

    private void SetModelHighlightColor(GameObject obj)
    {
        var materials = obj.GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].color = highlightColor;
        }
    }
}
