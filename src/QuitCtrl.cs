/*
 * Finds the Quit button through ButMgr at Start and ends the application when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitCtrl : MonoBehaviour
{
    private GameObject quitBut;

    private void Start()
    {
        quitBut = Singleton<ButMgr>.Self.GetButByIndex(ButMgr.ButIndex.Quit);
        quitBut.GetComponent<Button>().onClick.AddListener(ClickQuit);
    }
    
    private void ClickQuit()
    {
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }
}
