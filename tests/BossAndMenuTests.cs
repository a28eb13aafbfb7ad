/*
 * Builds the boss level, the credits scene and the main menu from code, runs timed frames and
 * player actions through them, and checks potting, the win sequence, scene changes, panel states
 * and how the two TMP validators edit text. The assertions treat the builders given to
 * Engine.Scenes as build indexes in list order, with the first one active once frames have run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

/// <summary>
/// Jobs 20 to 24: the pots and the win, the credits, the main menu and the input validators.
/// </summary>
public class BossAndMenuTests : GameTest
{
    /// <summary>
    /// Each pot is a 1-by-1 trigger tagged Pot, with its flower as a child one unit above; the
    /// tests read flower.activeSelf to tell a potted pot from an empty one.
    /// </summary>
    static Pot MakePot(float x)
    {
        Pot pot = Make("Pot", x, 0, "Pot").AddComponent<Pot>();
        Box(pot.gameObject, 1, 1, true);
        pot.flower = Make("Flower", x, 1);
        pot.flower.transform.parent = pot.transform;
        return pot;
    }

    /// <summary>
    /// The player's 1-unit box at the origin spans -0.5 to 0.5, so it overlaps only the pot at x 0;
    /// the pot at x 3 spans 2.5 to 3.5 and needs the player moved there.
    /// </summary>
    static void BossLevel()
    {
        Player(0, 0).AddComponent<PlayerButton>();
        Make("Camera", 0, 0).AddComponent<Camera>();
        WinCheck win = Make("Boss", 0, 8, "Boss").AddComponent<WinCheck>();
        win.Tomb = Make("Tomb", 5, 0);
        win.Tomb.AddComponent<LoadCredits>().delay = 1;
        MakePot(0);
        MakePot(3);
    }

    [Fact]
    public void PottingEveryPotShowsTheTombWhichLoadsTheCredits()
    {
        Engine.Scenes(("Boss", BossLevel), ("Credits", () => { }));
        Run(0.04f);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Pot[] pots = System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("Pot"), o => o.GetComponent<Pot>());
        WinCheck win = GameObject.FindGameObjectWithTag("Boss").GetComponent<WinCheck>();
        Assert.False(pots[0].flower.activeSelf || win.Tomb.activeSelf);

        Send(player, "Grab");
        Run(0.04f);
        Assert.True(pots[0].flower.activeSelf);
        Assert.False(win.Tomb.activeSelf);

        player.transform.position = new Vector3(3, 0);
        Run(0.04f);
        Send(player, "Grab");
        Run(0.04f);
        Assert.True(pots[1].flower.activeSelf && win.Tomb.activeSelf);
        Assert.False(win.gameObject.activeSelf);
        Assert.Same(win.Tomb.transform, ((Camera)Object.FindObjectOfType(typeof(Camera))).transform.parent);
        // LoadCredits waits 1 s: these 45 frames (0.9 s) must still leave the boss scene, and 10
        // more (0.2 s) pass the delay, so the change lands between the two checks.
        Run(0.9f);
        Assert.Equal("Boss", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OneGrabPotsOnlyTheFirstOverlappedPot()
    {
        Engine.Scenes(("Boss", () =>
        {
            BossLevel();
            // This third pot spans 0 to 1, so it also overlaps the player's box; it is made last
            // and is read as pots[2], and one grab must leave it unpotted.
            MakePot(0.5f);
        }));
        Run(0.04f);
        Send(GameObject.FindGameObjectWithTag("Player"), "Grab");
        Pot[] pots = System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("Pot"), o => o.GetComponent<Pot>());
        Assert.True(pots[0].potted);
        Assert.False(pots[1].potted || pots[2].potted);
    }

    [Fact]
    public void CreditsScrollUpAndReturnToTheMenu()
    {
        Engine.Scenes(("MainMenu", () => { }), ("Credits", () =>
        {
            Make("Text", 0, 0).AddComponent<ScrollingText>().moveSpeed = 2;
            Make("Timer", 0, 0).AddComponent<LoadMainMenu>().creditTime = 1;
        }));
        SceneManager.LoadScene(1);
        Run(0.52f);
        // Text and Timer are both untagged and the text is made first; at moveSpeed 2 about 0.5 s
        // of scrolling puts it near y 1, with room for a frame either way.
        Assert.InRange(GameObject.FindGameObjectWithTag("Untagged").transform.position.y, 0.9f, 1.1f);
        Run(0.6f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Gives each group as shown (alpha 1, interactable, blocking raycasts), hidden (alpha 0,
    /// neither flag) or mixed, in main, controls, level order, e.g. "shown hidden hidden".
    /// </summary>
    static string Panels(MenuManager menu)
    {
        return string.Join(" ", new[] { menu.mainMenu, menu.controlsMenu, menu.levelMenu }.Select(g =>
            g.alpha == 1 && g.interactable && g.blocksRaycasts ? "shown" : g.alpha == 0 && !g.interactable && !g.blocksRaycasts ? "hidden" : "mixed"));
    }

    [Fact]
    public void MainMenuShowsOnePanelAtATimePlaysAndQuits()
    {
        Engine.Scenes(("MainMenu", () =>
        {
            MenuManager menu = Make("Menu", 0, 0).AddComponent<MenuManager>();
            menu.mainMenu = Make("Main", 0, 0).AddComponent<CanvasGroup>();
            menu.controlsMenu = Make("Controls", 0, 0).AddComponent<CanvasGroup>();
            menu.levelMenu = Make("Levels", 0, 0).AddComponent<CanvasGroup>();
        }), ("Level1", () => { }));
        Run(0.02f);
        MenuManager menu = (MenuManager)Object.FindObjectOfType(typeof(MenuManager));
        Assert.Equal("shown hidden hidden", Panels(menu));
        menu.Controls();
        Assert.Equal("hidden shown hidden", Panels(menu));
        menu.Menu();
        Assert.Equal("shown hidden hidden", Panels(menu));
        menu.LevelSelect();
        Assert.Equal("hidden hidden shown", Panels(menu));
        menu.Menu();
        Assert.Equal("shown hidden hidden", Panels(menu));

        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is taken off again before asserting,
        // keeping it from firing in later tests.
        Application.quitting += onQuit;
        menu.Quit();
        Application.quitting -= onQuit;
        Assert.True(quit);
        menu.Play();
        Run(0.02f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DigitValidatorAppendsDigitsAndRefusesTheRest()
    {
        TMP_DigitValidator validator = new TMP_DigitValidator();
        string text = "12";
        int pos = 0;
        // Text starts as "12" with pos 0: the accepted '3' is returned and appended at the end,
        // giving "123" and pos 1, while 'a' returns the null char and changes neither.
        Assert.Equal('3', validator.Validate(ref text, ref pos, '3'));
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal("123", text);
        Assert.Equal(1, pos);
    }

    static string Typed(string text, string typed)
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        int pos = text.Length;
        foreach (char ch in typed)
            validator.Validate(ref text, ref pos, ch);
        return text;
    }

    [Fact]
    public void PhoneValidatorFormatsTenDigitsRefusesOthersAndStopsAtFourteen()
    {
        // Typed letters and dashes are dropped because the brackets, space and dash are inserted
        // by the validator itself, and the full 14-character number refuses an eleventh digit.
        Assert.Equal("(555) 123-4567", Typed("", "5551234567"));
        Assert.Equal("(555) 123-4567", Typed("", "555a123-4567"));
        Assert.Equal("(555) 123-4567", Typed("(555) 123-4567", "8"));
        string text = "";
        int pos = 0;
        Assert.Equal((char)0, new TMP_PhoneNumberValidator().Validate(ref text, ref pos, '-'));
    }

    [Fact]
    public void PhoneValidatorAddsAMissingBracketSpaceOrDash()
    {
        // The next digit fills in whatever part of the pattern is missing before it: ") " after
        // "(555", only " " after "(555)", and "-" after "(555) 123".
        Assert.Equal("(555) 1", Typed("(555", "1"));
        Assert.Equal("(555) 1", Typed("(555)", "1"));
        Assert.Equal("(555) 123-4", Typed("(555) 123", "4"));
    }
}
