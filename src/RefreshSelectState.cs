/*
 * Wires the RefreshSelect button so that a click reloads MainScene through ResetSceneBut, which is
 * the same path the reset button uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshSelectState : MonoBehaviour
{
    GameObject refreshSelectBut;

	void Start () {
        refreshSelectBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.RefreshSelect);
        refreshSelectBut.GetComponent<Button>().onClick.AddListener(RefreshSelectCtrl);

    }

    void RefreshSelectCtrl()
    {
        ResetSceneBut.Self.PlayResetScene();
    }
}
