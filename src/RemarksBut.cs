/*
 * Controls one note widget. Clicking it opens an edit menu with the input field focused, and
 * ending the edit copies the text into the widget's label. Deleting destroys RemarksPrefab and
 * stacks the remaining notes again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemarksBut : MonoBehaviour
{
    public InputField InputFieldObj;
    public GameObject MenuObj;
    public GameObject RemarksPrefab;
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ClickRemarksBut);
    }

    public void ClickRemarksBut()
    {
        // Moving it away from its parent and back makes it the last sibling, so it draws above the
        // other notes.
        RemarksPrefab.transform.SetParent(null);
        RemarksPrefab.transform.SetParent(NewRemarks.Self.RemarksParent);
        MenuObj.SetActive(true);
        InputFieldObj.ActivateInputField();
    }
    public void EndInputField()
    {
        gameObject.GetComponentInChildren<Text>().text = InputFieldObj.text;
        MenuObj.SetActive(false);
    }

    public void DelectRemarks()
    {
        Destroy(RemarksPrefab);
        NewRemarks.Self.RemoveRemarks(RemarksPrefab);
        NewRemarks.Self.Order();
    }
}
