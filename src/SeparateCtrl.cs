/*
 * Drives the separate button. Turning it on runs ReCutModels, enables and plays the model parent's
 * Animator, and then calls AnnMgr.Self.JudgeMove every frame for two seconds. Turning it off
 * reloads MainScene, which puts every object back where it started.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class SeparateCtrl : MonoBehaviour
{

    GameObject separateBut;
    List<GameObject> childGameObject;
    bool isMove;
    List<Vector3> newPos = new List<Vector3>();
    Animator anima;
    bool isPlay;
    float x, y, z;
    int i;
    void Start()
    {
        separateBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.SeparateBut);
        separateBut.GetComponent<Button>().onClick.AddListener(ClickSeparateBut);
        childGameObject = ModelsMgr.Self.GetBonesList();
        anima = OtherModelsMgr.Self.GetModelParent().GetComponent<Animator>();
    }

    void ClickSeparateBut()
    {
        separateBut.GetComponent<ButStateEvent>().IsClickBut = !separateBut.GetComponent<ButStateEvent>().IsClickBut;
        bool nEnable = separateBut.GetComponent<ButStateEvent>().IsClickBut;
        if (!nEnable)
        {
            ResetSceneBut.Self.PlayResetScene();
        }
        else
        {
            ModelsMgr.Self.ReCutModels();
            anima.enabled = true;
            isPlay = true;
            anima.Play(0);
            StartCoroutine(Move());
        }

    }
    IEnumerator Move()
    {
        // isPlay stays true for two seconds of scaled game time, after which Update stops calling
        // JudgeMove.
        yield return new WaitForSeconds(2);
        isPlay = false;
    }
        void Update()
        {
            if (isPlay)
            {
                AnnMgr.Self.JudgeMove();
            }
        }
    }
