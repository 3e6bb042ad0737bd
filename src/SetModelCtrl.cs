/*
 * Lets other code change ModelsControl's rotation and scale steps at runtime through a static
 * instance, which is only set once Start has run.
 */
using UnityEngine;

public class SetModelCtrl : ModelsControl
{
    public static SetModelCtrl Inst;

    void Start()
    {
        Inst = this;
    }

    public void SetRotValue(float value)
    {
        rotValue = value;
    }

    public void SetScaleValue(float value)
    {
        scaleValue = value;
    }
}
