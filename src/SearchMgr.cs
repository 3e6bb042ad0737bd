/*
 * Links the search box to the models manager: typing lists matching bone names, submitting an
 * exact name tints that bone red, and picking a listed name selects it and fades the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchMgr : MonoBehaviour 
{
    public SearchResultUI m_ResultUI;
    public InputField m_SearchInput;
    
	void Start () 
    {
        m_SearchInput.onEndEdit.AddListener(SearchByFullName);
        m_SearchInput.onValueChanged.AddListener(SearchByName);
        m_ResultUI.gameObject.SetActive(false);
	}

    public void SearchByName(string str)
    {
        // Empty text, as after the box is cleared, hides the list instead of searching.
        if (string.IsNullOrEmpty(str)) 
        {
            CloseResultUI();
            return;
        }

        var cArray = Singleton<ModelsMgr>.Self.SearchName(str);

        ShowResultUI(cArray);
    }

    public void SearchByFullName(string name)
    {
        var obj = Singleton<ModelsMgr>.Self.GetBoneByName(name);

        if (obj != null)
        {
			Debug.Log ("SearchByFullName");
			// Reading material gives this renderer its own material copy, so only this bone turns
			// red.
			obj.GetComponent<MeshRenderer>().material.color = Color.red;
			CloseResultUI();
        }
    }

    void ShowResultUI(System.Collections.Generic.List<string> names)
    {
        m_ResultUI.gameObject.SetActive(true);
        m_ResultUI.InitWithList(names);
    }

    public void OnSelectItem(GameObject obj)
    {
        // Result items carry the bone name as their object name, set in InitWithList.
        var select = Singleton<ModelsMgr>.Self.GetBoneByName(obj.name);
        Singleton<AppMgr>.Self.SelectModelMgrScript.SetSelectObj(select);
        Singleton<AppMgr>.Self.FadeOthersCtrlScript.SearchFadeOthers();

        CloseResultUI();
    }

    /// <summary> 开启一个输入框焦点 </summary>
    public void EnableInput(bool isEnable)
    {
        if (isEnable)
            m_SearchInput.ActivateInputField();
        else
            m_SearchInput.DeactivateInputField();
    }

    public void CloseResultUI()
    {
        if (m_ResultUI == null)
            return;

        // Clearing the text raises onValueChanged, so SearchByName runs once more with an empty
        // string and re-enters this method.
        m_SearchInput.text = string.Empty;
        m_ResultUI.gameObject.SetActive(false);

        EnableInput(false);
    }



}
