/*
 * Defines the button kinds and, in NewButState, a click flag whose changes are handled by kind.
 * Select buttons switch between the stand and select sprites. Menu buttons also show or hide a
 * child named Menu. Click buttons do nothing when the flag changes. Sprites are applied through
 * AppMgr's ButSpriteMgrScript.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButTypeMgr : MonoBehaviour
{
    [Header("当前按钮类型")]
    public ButType mButType;

    public enum ButType
    {
        /// <summary>
        /// 默认       行为：显示默认按钮图片
        /// </summary>
        None,       
        /// <summary>
        /// 点击按钮   行为：切换按钮的图片
        /// </summary>
        ClickBut,    
        /// <summary>
        /// 选中按钮   行为：选中或者关闭
        /// </summary>
        SelectBut,   
        /// <summary>
        /// 选中菜单按钮 行为：显示菜单
        /// </summary>
        SelectMenuBut,
    }
}

public class NewButState : ButTypeMgr
{
    [Header("默认状态图片")]
    public Sprite mStandSprite;
    [Header("高亮状态图片")]
    public Sprite mHighlightSprite;
    [Header("选择状态图片")]
    public Sprite mSelectSprite;

    /// <summary>
    /// This is the backing field, and writing it directly skips the sprite and menu updates that
    /// IsClickBut performs.
    /// </summary>
    public bool isButClick;

    public bool IsClickBut
    {
        get { return isButClick; }
        set
        {
            // Only a real change calls JudgeButClickEvent, so assigning the same value twice does
            // nothing.
            if (isButClick != value)
            {
                isButClick = value;
                JudgeButClickEvent();
            }
        }
    }

    void JudgeButState()
    {
        switch (mButType)
        {
            case ButType.SelectBut:
                SelectBut();
                break;
        }
    }
    

    /// <summary>
    /// Menu buttons toggle the flag. ClickBut buttons return to the stand sprite and leave the flag
    /// unchanged. SelectBut and None do nothing here.
    /// </summary>
    public void SelectMenuBut()
    {
        if (mButType == ButType.SelectMenuBut)
        {
            IsClickBut = !IsClickBut;
        }
        else if(mButType == ButType.ClickBut)
        {
            Singleton<AppMgr>.Self.ButSpriteMgrScript.SetClickScreenButColor(false, gameObject);
        }
    }

    public void JudgeButClickEvent()
    {
        switch (mButType)
        {
            case ButType.ClickBut:
                break;
            case ButType.SelectBut:
                SelectBut();
                break;
            case ButType.SelectMenuBut:
                OpenMenu();
                break;
            default:
                break;
        }
    }

    private void SelectBut()
    {
        Singleton<AppMgr>.Self.ButSpriteMgrScript.SetClickScreenButColor(IsClickBut, gameObject);
    }

    private void OpenMenu()
    {
        Singleton<AppMgr>.Self.ButSpriteMgrScript.SetClickScreenButColor(IsClickBut, gameObject);
        // The button must have a direct child named Menu; otherwise Find returns null and reading
        // .gameObject throws.
        GameObject obj = transform.Find("Menu").gameObject;
        obj.SetActive(IsClickBut);
    }

    /// <summary>
    /// The change goes through IsClickBut, so the handling for this button's kind runs.
    /// </summary>
    public void ClickBut()
    {
        IsClickBut = !IsClickBut;
    }

    public Sprite GetCurButStandSprite()
    {
        return mStandSprite;
    }

    public Sprite GetCurButHighlightSprite()
    {
        return mHighlightSprite;
    }

    public Sprite GetCurButSelectSprite()
    {
        return mSelectSprite;
    }
}
