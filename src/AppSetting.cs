/*
 * Exposes the scene's ImageSetting sprite pair through a static instance assigned in Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class AppSetting : ImageSetting
{
    public static AppSetting Inst;

    private void Awake()
    {
        Inst = this;
    }
}
