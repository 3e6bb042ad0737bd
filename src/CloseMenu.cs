/*
 * On click, clears the ButStateEvent flag on the object two levels up; for a menu-type button,
 * this hides its Menu child and restores the stand sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseMenu : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ClickCloseMenu);
    }

    public void ClickCloseMenu()
    {
        transform.parent.parent.GetComponent<ButStateEvent>().IsClickBut = false; 
    }
}
