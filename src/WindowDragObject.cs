/*
 * Calls WindowsToolMgr's Drag every frame from pointer down on this UI element until pointer up or
 * pointer exit.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class WindowDragObject : MonoBehaviour, IPointerDownHandler,IPointerExitHandler, IPointerUpHandler
{
    private bool isDrag;

    private void Update()
    {
        if (isDrag)
        {
            Singleton<WindowsToolMgr>.Self.Drag();
        }
    }

    /// <summary>
    /// Leaving the element also ends the drag, so a pointer that moves off it stops the drag even
    /// while the button is still held.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDrag = true;
    }
}
