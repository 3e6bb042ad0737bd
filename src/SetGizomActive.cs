/*
 * Flips the clicked button's ButState flag and shows or hides the gizmo object to match, so the
 * button sprite and gizmo visibility stay in step.
 */
using UnityEngine;

public class SetGizomActive : MouseSensitivity
{
    [Header("导航仪")]
    public GameObject GizomGameObject;
    private ButState butState;

    public void ClickGizomActiveBut(GameObject selfBut)
    {
        butState = selfBut.GetComponent<ButState>();
        butState.IsClick = !butState.IsClick;
        GizomGameObject.SetActive(butState.IsClick);
    }
}
