/*
 * Resets the viewer by reloading MainScene by name, which recreates every component and its state.
 * Other controls call PlayResetScene to reuse this path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResetSceneBut : Singleton<ResetSceneBut>
{

    GameObject resetSceneBut;
	void Start () {
        resetSceneBut = ButMgr.Self.GetButByIndex(ButMgr.ButIndex.ResetScene);
        resetSceneBut.GetComponent<Button>().onClick.AddListener(PlayResetScene);

    }
	
    public void PlayResetScene()
    {
        ResetSceneFunction();
    }
    private void ResetSceneFunction()
    {
        SceneManager.LoadScene("MainScene");
    }
}
