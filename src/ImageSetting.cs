/*
 * Holds an on and an off sprite and puts whichever sprite is passed onto a given Image.
 */
using UnityEngine.UI;
using UnityEngine;

public class ImageSetting : MonoBehaviour
{
    [Header("激活状态下的按钮ON")]
    public Sprite ActiveButImage;

    [Header("关闭状态下的按钮OFF")]
    public Sprite DisActiveButImage;

    public void SetImage(Image image, Sprite state)
    {
        image.sprite = state;
    }
}
