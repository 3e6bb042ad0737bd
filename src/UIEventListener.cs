/*
 * Forwards EventSystem pointer click, enter and exit on this object to C# events and passes the
 * object itself to the handlers.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// These callbacks arrive only when the scene has an EventSystem and a raycaster hits this
    /// object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // The null check skips raising the event when no handler is subscribed.
        if (OnClick != null)
        {
            OnClick(gameObject);
        }
    }

    public delegate void UIEventProxy(GameObject gb);

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OnMouseEnter != null)
        {
            OnMouseEnter(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OnMouseExit != null)
        {
            OnMouseExit(gameObject);
        }
    }

    public event UIEventProxy OnClick;
    public event UIEventProxy OnMouseEnter;
    public event UIEventProxy OnMouseExit;
}
