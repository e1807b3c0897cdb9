/*
 * Toggles a pause menu with Escape. Showing it activates the panel and sets timeScale to 0, and
 * hiding it restores 1. checkPanel is true while the menu is hidden, so the next Escape opens it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StopGame : MonoBehaviour
{
    [SerializeField] GameObject panel;
    private bool checkPanel = true;
    private string sceneName;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && checkPanel){
            ShowMenu();
            // Returning keeps the same Escape press from reaching the hide check below, which
            // would close the menu in the same frame.
            return;
        }

        if(Input.GetKeyDown(KeyCode.Escape) && !checkPanel){
            HideMenu();
        }

    }

    public void ShowMenu(){
        panel.SetActive(true);
        Time.timeScale = 0;
        SoundManeger.instance.SdButton();
        checkPanel = false;
    }

    public void HideMenu(){
        panel.SetActive(false);
        Time.timeScale = 1;
        SoundManeger.instance.SdButton();
        checkPanel = true;
    }

    public void doExitGame() {
        sceneName = "Title";
        SoundManeger.instance.SdButton();
        // timeScale is not reset here, so it stays 0 if the menu was open.
        SceneManager.LoadScene(sceneName);
    }

}
