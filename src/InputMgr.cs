/*
 * Gives keyboard focus to the InputField on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputMgr : MonoBehaviour
{
    public void ClickInputField()
    {
        gameObject.GetComponent<InputField>().ActivateInputField();
    }
}
