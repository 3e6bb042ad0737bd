/*
 * Holds scene references set in the Inspector and returns them through getters. These are the
 * navigation object, the model parent and the title and explanation Text fields, which ModelsMgr,
 * SeparateCtrl and NoteCtrl read during their Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherModelsMgr : Singleton<OtherModelsMgr>
{

    [Header("导航仪")]
    public GameObject Navigation;
    [Header("模型父物体")]
    public GameObject ModelParent;
    [Header("注释")]
    [Header("标题文本")]
    public Text titleText;
    [Header("注解文本")]
    public Text explanationText;

    public GameObject GetNavigation()
    {
        return Navigation;
    }
    public GameObject GetModelParent()
    {
        return ModelParent;
    }
    public Text GetTitleText()
    {
        return titleText;
    }
    public Text GetExplanationText()
    {
        return explanationText;
    }
}
