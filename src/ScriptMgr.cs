/*
 * Publishes a static instance in Awake and in the same step adds a HighlightModelsCtrl and finds
 * the RotationGizmo on this object. Other scripts reach both through ScriptMgr.Inst.
 */
using UnityEngine;

public class ScriptMgr : MonoBehaviour
{
    public static ScriptMgr Inst;

    [HideInInspector] public HighlightModelsCtrl highlightModelsCtrl;
    [HideInInspector] public RotationGizmo rotationGizmo;

    void Awake()
    {
        Inst = this;

        Init();
    }

    private void Init()
    {
        highlightModelsCtrl = gameObject.AddComponent<HighlightModelsCtrl>();
        rotationGizmo = gameObject.GetComponent<RotationGizmo>();
    }
}
