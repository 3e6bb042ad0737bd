/*
 * Moves the main window by the mouse axes times ten, rounded, with the Y axis negated.
 */
using UnityEngine;

public class WindowsToolMgr : Singleton<WindowsToolMgr>
{
    //窗口随鼠标上一帧的移动而移动
    public void Drag()
    {
        Vector2Int move = new Vector2Int(Mathf.RoundToInt(Input.GetAxis("Mouse X") * 10), -Mathf.RoundToInt(Input.GetAxis("Mouse Y") * 10));
        Screen.MoveMainWindowTo(Screen.mainWindowDisplayInfo, Screen.mainWindowPosition + move);
    }
}
