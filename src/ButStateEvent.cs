/*
 * Adds a UIEventListener at Start and connects its click to menu toggling and its enter and exit
 * to hover sprite swaps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButStateEvent : NewButState
{
    private void Start()
    {
        Button button = GetComponent<Button>();
        // The handlers ignore the sender they receive and always act on this button.
        UIEventListener listener = button.gameObject.AddComponent<UIEventListener>();
        listener.OnClick += gb => SelectMenuBut();

        listener.OnMouseEnter += gb => EnterBtnFunction();

        listener.OnMouseExit += gb => ExitBtnFunction();
    }

    private void EnterBtnFunction()
    {
        // While the Button component is disabled, hovering leaves the sprite unchanged.
        if (!gameObject.GetComponent<Button>().enabled)
        {
            return;
        }
        Singleton<AppMgr>.Self.ButSpriteMgrScript.SetScreenBtnSprite(gameObject,mHighlightSprite);
    }

    private void ExitBtnFunction()
    {
        if (!gameObject.GetComponent<Button>().enabled)
        {
            return;
        }
        Singleton<AppMgr>.Self.ButSpriteMgrScript.SetScreenBtnSprite(gameObject, mStandSprite);
    }
}
