/*
 * Singleton lookup table that maps each ButIndex to a button object assigned in the inspector.
 */
using UnityEngine;

public class ButMgr : Singleton<ButMgr>
{
    public GameObject[] p_ButObjs;

    /// <summary>
    /// The order must match p_ButObjs, and ButNum equals the count. For example, Quit is 6, so
    /// p_ButObjs[6] must be the quit button.
    /// </summary>
    public enum ButIndex
    {
        FadeOthers, HideOthers, FadeSelect, HideSelect, RefreshSelect, Navigation, Quit, ResetScene,
        SeparateBut, AnnEnableBut, AnnScaleBut, AnnNumBut, MinWin, FullScreen, Cut, ButNum
    }

    public GameObject GetButByIndex(ButIndex index)
    {
        return p_ButObjs[(int)index];
    }

    public GameObject[] GetAllBut()
    {
        return p_ButObjs;
    }
}
