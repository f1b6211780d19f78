/*
 * Logs the given scene name, then loads that scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonNewGame : MonoBehaviour {
    public Button newGameBtn;
    
    public void NewGame (string sceneName)
    {
        Debug.Log(sceneName);
        SceneManager.LoadScene(sceneName);
    }
}
