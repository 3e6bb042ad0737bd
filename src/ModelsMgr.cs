/*
 * Registers every object tagged ActiveModel and remembers each one's starting local position,
 * materials, load-time render queues and name, so other controllers can fade, hide, reposition or
 * search them. Start builds the lists once, and they line up by index: posList[i] belongs to
 * bonesList[i]. The getters hand out the live lists and maps themselves, not copies.
 */
using System.Collections.Generic;

using UnityEngine;

public class ModelsMgr : Singleton<ModelsMgr>
{
    GameObject wholeObj;
    const int searchMaxNum = 7;//搜索条数
    List<string> bonesNameList = new List<string>();
    List<Material> bonesMaterial = new List<Material>();
    List<Vector3> posList = new List<Vector3>();
    Dictionary<string, GameObject> bonesMap = new Dictionary<string, GameObject>();
    Dictionary<Material, int> bonesMatRender = new Dictionary<Material, int>();
    List<GameObject> bonesList = new List<GameObject>() ;//注册反生爆炸的物体

    void Start()
    {
        LoadAll();
    }

    public void LoadAll()
    {
        wholeObj = OtherModelsMgr.Self.GetModelParent();
        //获取所有爆炸物体
        GameObject[] bonesActive = GameObject.FindGameObjectsWithTag("ActiveModel");
        for (int i = 0; i < bonesActive.Length; i++)
        {
            bonesList.Add(bonesActive[i]);
        }
        //获取所有物体的位置、材质、名字
        for (int i = 0; i < bonesList.Count; i++)
        {
            GameObject obj = bonesList[i];
            posList.Add(obj.transform.localPosition);
            // Dictionary.Add throws if two registered objects share a name, and a second LoadAll
            // call would throw on every name, so LoadAll works only once per scene load.
            bonesMap.Add(obj.name, obj);
            bonesNameList.Add(obj.name);
            Material[] mats = obj.GetComponent<MeshRenderer>().materials;
            foreach (Material mat in mats)
            {
                bonesMaterial.Add(mat);
                bonesMatRender.Add(mat, mat.renderQueue);
            }
        }
    }

    //重新设置位置
    public void ReModelsPos()
    {
        for (int i = 0; i < bonesList.Count; i++)
        {
            bonesList[i].transform.localPosition = posList[i];
        }
    }

    //重新组装模型
    public void ReCutModels()
    {
        // Includes inactive children, so hidden registered objects are reactivated. Every other
        // child of the model parent that carries a MeshCollider is destroyed, and Destroy takes
        // effect at the end of the frame.
        MeshCollider[] meshColliders = wholeObj.transform.GetComponentsInChildren<MeshCollider>(true);
        for (int i = 0; i < meshColliders.Length; i++)
        {
            if (bonesList.Contains(meshColliders[i].gameObject))
            {
                meshColliders[i].gameObject.SetActive(true);
            }
            else
            {
                Destroy(meshColliders[i].gameObject);
            }
        }
    }

    public List<GameObject> GetBonesList()
    {
        return bonesList;
    }
    public List<Material> GetBonesMaterial()
    {
        return bonesMaterial;
    }
    public Dictionary<Material, int> GetBonesMatRender()
    {
        return bonesMatRender;
    }
    public GameObject GetBoneByName(string name)
    {
        if (IsHasName(name))
        {
            return bonesMap[name];
        }
        return null;
    }
    public bool IsHasName(string name)
    {
        return bonesNameList.Contains(name);
    }

    public List<string> SearchName(string str)
    {
        // Returns up to seven names: an exact match first, then names that start with the trimmed
        // text, then names that contain it elsewhere. For example, with Femur, FemurL, LeftFemur
        // and Tibia, " Femur " gives Femur, FemurL, LeftFemur. An empty string matches every name
        // as a prefix, so it returns the first seven.
        str = str.Trim();
        List<string> res = new List<string>();
        if (bonesNameList.Contains(str))
        {
            res.Add(str);
        }
        for (int i = 0; i < bonesNameList.Count; i++)
        {
            string temp = bonesNameList[i];
            if (temp.StartsWith(str) && temp != str)
            {
                if (res.Count < searchMaxNum)
                {
                    res.Add(temp);
                }
                else
                {
                    break;
                }
            }
        }
        if (res.Count < searchMaxNum)
        {
            for (int i = 0; i < bonesNameList.Count; i++)
            {
                string temp = bonesNameList[i];
                if (temp.Contains(str) && !temp.StartsWith(str))
                {
                    if (res.Count < searchMaxNum)
                    {
                        res.Add(temp);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        return res;
    }
}
