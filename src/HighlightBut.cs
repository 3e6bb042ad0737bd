/*
 * Flips whether HighlightModelsCtrl runs its hover highlighting of model parts.
 */
using UnityEngine;

public class HighlightBut : ResetSceneBut
{
    public void ClickHighlightBut()
    {
        ScriptMgr.Inst.highlightModelsCtrl.isHighlightModel = !ScriptMgr.Inst.highlightModelsCtrl.isHighlightModel;
    }
}
