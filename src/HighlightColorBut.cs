/*
 * Flips a public flag, which starts true, each time PlayHighlightColor is called.
 */
using UnityEngine;

public class HighlightColorBut : MonoBehaviour
{
    public bool isActiveHighColor = true;

    public void PlayHighlightColor()
    {
        isActiveHighColor = !isActiveHighColor;
    }
}
