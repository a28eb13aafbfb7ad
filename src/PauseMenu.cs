using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    //reference to CanvasGroup
    public CanvasGroup PauseScreenGroup;

    //Start is called before the first frame update
    void Start()
    {
        PauseScreenGroup.alpha = 0f;//0 means transparent, 1 means opaque
        // A hidden group must also stop clicks, or its invisible buttons would stay usable.
        PauseScreenGroup.interactable = false;
        PauseScreenGroup.blocksRaycasts = false;
    }

    //To open the pause screen
    public void OpenPauseScreen()
    {
        PauseScreenGroup.alpha = 1f;
        PauseScreenGroup.interactable = true;
        PauseScreenGroup.blocksRaycasts = true;

        // A time scale of zero freezes deltaTime-based motion and physics; Update still runs.
        Time.timeScale = 0f;
    }

    //Resume button
    public void Resume()
    {
        PauseScreenGroup.alpha = 0f;
        PauseScreenGroup.interactable = false;
        PauseScreenGroup.blocksRaycasts = false;

        Time.timeScale = 1f;
    }

    //Restart button
    public void Restart()
    {
        // timeScale is global and survives scene loads. LoadScene completes next frame, so the
        // reset below still applies.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1f;
    }

    //Main menu button
    public void MainMenu()
    {
        // Build index 0 serves as the main menu.
        SceneManager.LoadScene(0);
        Time.timeScale = 1f;
    }
}
