/*
 * Shows or hides the first child of a given UI transform, flipping its current visibility on each
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenTool : SetGizomActive
{
    public void OpenToolEvent(Transform chooseUI)
    {
        var obj = chooseUI.GetChild(0).gameObject;
        obj.SetActive(!obj.activeSelf);
    }
}
