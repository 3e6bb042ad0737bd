/*
 * Shows the title and explanation for the selected model, looked up by GameObject name in
 * LoadDate's dictionaries and written to the Text fields that OtherModelsMgr provides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoteCtrl : Singleton<NoteCtrl>
{
    Text explanation;
    Text title;
    void Start () {
        explanation = OtherModelsMgr.Self.GetExplanationText();
        title = OtherModelsMgr.Self.GetTitleText();
    }

    public void RefreshLabel(GameObject selectObj)
    {
        string nSelectName = selectObj != null ? selectObj.name : null;
        // A null selection or an unknown name leaves the previous text on screen.
        if (nSelectName == null)
        {
            return;
        }
        Dictionary<string, string> mExplanation = LoadDate.Self.GetModelsExplanation();
        Dictionary<string, string> mTitle = LoadDate.Self.GetModelsNameCn();
        if (mExplanation.ContainsKey(nSelectName))
        {
            string nExplanation = mExplanation[nSelectName];
            explanation.text = nExplanation;
            // LoadDate fills both maps with the same keys, so this lookup finds the name too.
            title.text = mTitle[nSelectName];
        }
    }

}
