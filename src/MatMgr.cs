/*
 * Stores a material type, Opaque or Transparent, chosen in the Inspector.
 */
using UnityEngine;


public class MatMgr : MonoBehaviour
{
    //材质类型 
    public enum MatType
    {
        Opaque,//不透明
        Transparent//透明
    };

    [Header("当前按钮初始材质")]
    public MatType matType;

}
