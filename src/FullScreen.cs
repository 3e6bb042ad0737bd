/*
 * Switches the display between fullscreen and windowed at a fixed 1920 by 1080 resolution, either
 * by toggling a remembered flag or by forcing one mode.
 */
using UnityEngine;

public class FullScreen : HighlightBut
{
    bool isFullScreen;

    public void ClickSwitchWinBut()
    {
        isFullScreen = !isFullScreen;
        Screen.SetResolution(1920, 1080, isFullScreen);
    }

    public void ClickFullScreenBut()
    {
        isFullScreen = true;
        Screen.SetResolution(1920, 1080, true);
    }

    public void ClickWindowBut()
    {
        isFullScreen = false;
        Screen.SetResolution(1920, 1080, false);
    }
}
