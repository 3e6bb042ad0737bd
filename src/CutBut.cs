/*
 * Wires the Cut button to flip its ButStateEvent flag and copy the new value into
 * MouseSplit.Self.IsCut.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutBut : MonoBehaviour
{
    private GameObject cutBut;
    void Start()
    {
        cutBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.Cut);
        cutBut.GetComponent<Button>().onClick.AddListener(ClickCutBut);
    }

    public void ClickCutBut()
    {
        cutBut.GetComponent<ButStateEvent>().IsClickBut = !cutBut.GetComponent<ButStateEvent>().IsClickBut;
        // The flag is read back after the toggle so both places hold the same value.
        bool cur = cutBut.GetComponent<ButStateEvent>().IsClickBut;
        MouseSplit.Self.IsCut = cur;
    }
}
