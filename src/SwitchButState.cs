/*
 * Keeps an on/off flag for a button and repaints its Image with AppSetting's active or inactive
 * sprite whenever the flag is assigned.
 */
using UnityEngine.UI;
using UnityEngine;

public class SwitchButState : MonoBehaviour
{
    public bool isActive;
    Image image;
    AppSetting appSetting;

    /// <summary>
    /// Start must run before IsClick is set, or image and appSetting are still null.
    /// </summary>
    private void Start()
    {
        image = gameObject.GetComponent<Image>();
        appSetting = AppSetting.Inst;
    }

    public bool IsClick
    {
        get { return isActive; }
        set
        {
            if (isActive != value)
            {
                isActive = value;
            }
            // Runs even when the value is unchanged, so assigning the current value still
            // refreshes the sprite.
            var img = isActive ? appSetting.ActiveButImage : appSetting.DisActiveButImage;
            appSetting.SetImage(image, img);
        }
    }
}
