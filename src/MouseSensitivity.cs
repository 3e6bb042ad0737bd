/*
 * Turns a UI slider's value into scale and rotation values and passes both to the SetModelCtrl
 * singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseSensitivity : MonoBehaviour
{
    private float scaleValue;
    private float rotValue;


    public void ChangeMouseSensitivity(Slider slider)
    {
        float value = slider.value;

        // A zero reading is not passed on; fixed values of 0.1 and 0.5 are used instead.
        if (value == 0)
        {
            this.scaleValue = 0.1f;
            this.rotValue = 0.5f;
        }
        else
        {
            this.scaleValue = value;
            // Rotation is five times the slider value, so 0.4 gives scale 0.4 and rotation 2.
            this.rotValue = value * 5f;
        }

        // 설정된 결과를 SetModelCtrl의 내부함수로 입력
        SetModelCtrl.Inst.SetRotValue(this.rotValue);
        SetModelCtrl.Inst.SetScaleValue(this.scaleValue);
    }
}
