/*
 * Loads the scene named MainScene when its button handler runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour 
{
    public void ClickLoadBut()
    {
        SceneManager.LoadScene("MainScene");    
    }
}
