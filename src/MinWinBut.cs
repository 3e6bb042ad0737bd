/*
 * At Start, sets this button's sprite and click state to match whether the app is fullscreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinWinBut : MonoBehaviour
{
    public Sprite MixWindow;
    public Sprite FullScreen;

    private void Start()
    {
        bool isFull = Screen.fullScreen;
        if (isFull)
        {
            // Setting the flag to true changes it from its default, so a SelectBut or
            // SelectMenuBut kind then replaces this sprite with its own. Setting false triggers
            // that handling only if isButClick was serialized as true.
            gameObject.GetComponent<Image>().sprite = this.FullScreen;
            gameObject.GetComponent<ButStateEvent>().IsClickBut = true;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = MixWindow;
            gameObject.GetComponent<ButStateEvent>().IsClickBut = false;
        }
    }

    private void Update()
    {
    }
}
