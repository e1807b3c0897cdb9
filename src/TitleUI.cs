/*
 * Runs the title screen. Buttons show or hide the title and stage-select panels, quit, or load one
 * of four scenes by name, and each plays the button sound through SoundManeger.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleUI : MonoBehaviour
{
    [SerializeField] GameObject titlePanel;
    [SerializeField] GameObject stagePanel;
    private string sceneName;

    // Start is called before the first frame update
    void Start()
    {
        // Restoring timeScale lets this scene run at normal speed even if the previous scene left
        // time stopped.
        Time.timeScale = 1;
    }

    public void ShowTitlePanel(){
        titlePanel.SetActive(true);
        // SoundManeger.instance must already be set, or this call throws.
        SoundManeger.instance.SdButton();
    }

    public void HideTitlePanel(){
        titlePanel.SetActive(false);
        SoundManeger.instance.SdButton();
    }

    public void ShowStagePanel(){
        stagePanel.SetActive(true);
        SoundManeger.instance.SdButton();
    }

    public void HideStagePanel(){
        stagePanel.SetActive(false);
        SoundManeger.instance.SdButton();
    }

    public void doExitGame() {
        SoundManeger.instance.SdButton();
        // Application.Quit does nothing in the editor, so there the log line is the only visible
        // result.
        Application.Quit();
        Debug.Log("Game is exiting");
    }

    /// <summary>
    /// The scene methods differ only in the name passed to LoadScene. Each scene must be in the
    /// build settings to load.
    /// </summary>
    public void scene0() {
        sceneName = "Scene0";
        SoundManeger.instance.SdButton();
        SceneManager.LoadScene(sceneName);
    }

    public void scene1() {
        sceneName = "Scene1";
        SoundManeger.instance.SdButton();
        SceneManager.LoadScene(sceneName);
    }

    public void scene2() {
        sceneName = "Scene2";
        SoundManeger.instance.SdButton();
        SceneManager.LoadScene(sceneName);
    }

    public void scene3() {
        sceneName = "Scene3";
        SoundManeger.instance.SdButton();
        SceneManager.LoadScene(sceneName);
    }    
}
