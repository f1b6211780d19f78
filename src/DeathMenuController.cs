/*
 * Restarts by reloading the active scene by build index, or loads a named scene instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathMenuController : MonoBehaviour {
    
    public void Restart () {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    
    public void BackToMenu (string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
