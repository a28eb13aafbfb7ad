/*
 * Switches between the main, controls and level-select canvas groups, and can load the first level
 * or quit. A group is shown or hidden by setting its alpha, interactable and blocksRaycasts
 * together. Start and Menu produce the same state, with only the main menu showing. Controls and
 * LevelSelect each hide only the main menu, so going from one of them to the other should pass
 * through Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public CanvasGroup mainMenu;
    public CanvasGroup controlsMenu;
    public CanvasGroup levelMenu;

    // Start is called before the first frame update
    void Start()
    {
        mainMenu.alpha = 1;
        mainMenu.interactable = true;
        // All three settings are needed to hide a group: alpha 0 alone leaves it clickable, and
        // blocksRaycasts false lets clicks reach the group beneath it.
        mainMenu.blocksRaycasts = true;

        controlsMenu.alpha = 0;
        controlsMenu.interactable = false;
        controlsMenu.blocksRaycasts = false;

        levelMenu.alpha = 0;
        levelMenu.interactable = false;
        levelMenu.blocksRaycasts = false;
    }

    public void Play()
    {
        // Loads by name, so a scene called Level1 must be in the build settings.
        SceneManager.LoadScene("Level1");
    }

    public void Quit()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    public void Controls()
    {
        // levelMenu is left untouched here; only Menu resets all three groups.
        mainMenu.alpha = 0;
        mainMenu.interactable = false;
        mainMenu.blocksRaycasts = false;

        controlsMenu.alpha = 1;
        controlsMenu.interactable = true;
        controlsMenu.blocksRaycasts = true;
    }

    public void LevelSelect()
    {
        // Hides the main menu and shows the level menu, as Controls does with controlsMenu.
        mainMenu.alpha = 0;
        mainMenu.interactable = false;
        mainMenu.blocksRaycasts = false;

        levelMenu.alpha = 1;
        levelMenu.interactable = true;
        levelMenu.blocksRaycasts = true;
    }

    public void Menu()
    {
        mainMenu.alpha = 1;
        mainMenu.interactable = true;
        mainMenu.blocksRaycasts = true;

        controlsMenu.alpha = 0;
        controlsMenu.interactable = false;
        controlsMenu.blocksRaycasts = false;

        levelMenu.alpha = 0;
        levelMenu.interactable = false;
        levelMenu.blocksRaycasts = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
