/*
 * Puts button sprites from a NewButState's stand or select set onto its Image, and recolours every
 * material of a model part for select and deselect. NewButState and ButStateEvent reach it through
 * AppMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButSpriteMgr : MonoBehaviour
{
    private Color modelOldColor = new Color(1, 1, 1, 0.3f);
    private Color modelSelectColor = new Color(0.8f, 0.8f, 0.2f, 0.3f);

    /// <summary>
    /// True picks the select sprite and false the stand sprite; curBut needs both a NewButState and
    /// an Image.
    /// </summary>
    public void SetClickScreenButColor(bool isActive, GameObject curBut)
    {
        var butState = curBut.GetComponent<NewButState>();
        var clickSprite = isActive ? butState.GetCurButSelectSprite() : butState.GetCurButStandSprite();
        curBut.GetComponent<Image>().sprite = clickSprite;
    }

    public void SetScreenBtnSprite(GameObject curBut,Sprite enterSprite)
    {
        var butState = curBut.GetComponent<NewButState>();
        // No hover sprite is applied when the state component is missing or while the button is
        // clicked, so the select sprite is kept.
        if (butState == null || butState.IsClickBut) return;
        curBut.GetComponent<Image>().sprite = enterSprite;
    }

    /// <summary>
    /// Both model colours keep alpha 0.3; the select colour is a yellowish (0.8,0.8,0.2).
    /// </summary>
    public void SetSelectOldColor(GameObject obj)
    {
        var materials = obj.GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].color = modelOldColor;
        }
    }

    public void SetSelectColor(GameObject obj)
    {
        var materials = obj.GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].color = modelSelectColor;
        }
    }
}
