/*
 * AnnMgr hands its subclasses Annotation's list of highest parent objects and passes move checks
 * on to Annotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnnMgr : Singleton<AnnMgr>
{
    //注释的父物体，与Annotation的列表相同
    protected List<GameObject> annObjsList;

    void Start()
    {
        Init();
    }

    public virtual void Init()
    {
        annObjsList = Annotation.Self.highestParentObjList;
    }

    //注释跟随模型移动
    public void JudgeMove()
    {
        Annotation.Self.JudgeMove();
    }
}
