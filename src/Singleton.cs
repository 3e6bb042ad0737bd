/*
 * Gives each MonoBehaviour subclass T one shared instance through Self, which is found in the
 * scene on first use and then cached. The base Awake destroys any extra component of the same
 * type.
 */
using UnityEngine;
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    protected Singleton() { }
    public static T Self  //对外可供调用的返回单例对象的方法
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + " was no attached GameObject");
                }
            }
            return instance;
        }
    }
    protected virtual void Awake()//保证Awake执行
    {
        CheckInstance();
    }
    protected bool CheckInstance()  //判断是否可以创建该脚本
    {
        if (this == Self)
            return true;
        // Only the component is destroyed, not its GameObject.
        Destroy(this);
        return false;
    }
}
