/*
 * Singleton that hands out one inspector-assigned button object on request.
 */
using UnityEngine;

public class ButsMgr : Singleton<ButsMgr>
{
    public GameObject annBut;

    public GameObject GetAnnBut()
    {
        return annBut;
    }
}
