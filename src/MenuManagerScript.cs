/*
 * Drives the main menu. It loads the save before starting a game scene, swaps between the main
 * menu and upgrade shop panels so only one shows, and quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManagerScript : MonoBehaviour
{    
    public GameObject mainMenuObj;
    public GameObject shopObjs;
    public GameObject saveControl;
    public SaveControl sc;

	void Start ()
    {
        saveControl = GameObject.FindWithTag("SaveControl");
        sc = saveControl.GetComponent<SaveControl>();
    }

    public void NewGame(string sceneName)
    {
        // The save is reloaded first so the values SaveControl holds are current before the scene
        // loads.
        sc.Load();
        SceneManager.LoadScene(sceneName);
    }
    public void UpgradesOpen()
    {
        shopObjs.SetActive(true);
        mainMenuObj.SetActive(false);
    }

    public void MenuOpen()
    {
        shopObjs.SetActive(false);
        mainMenuObj.SetActive(true);
    }

    public void EndGame()
    {
        Application.Quit();
    }
}
