/*
 * Drives each level piece through short simulated runs and checks where things stand afterwards: a
 * platform shuttling between two points, a platform that vanishes under the player and returns, a
 * button and the door it controls, a pickup, a hint box and a level exit. Each test builds its
 * objects with the base class helpers, advances time with Run, and steers the player by sending a
 * Movement vector, so every assertion rests on elapsed time adding up as traced below. The button
 * tests share PressurePlate, which hands back the door so they can read its pressed flag.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

/// <summary>
/// Jobs 14 to 19: moving and dissolving platforms, the pressure button, collectables, hint text and
/// the level exit.
/// </summary>
public class WorldTests : GameTest
{
    /// <summary>
    /// Allows 0.1 of slack on each axis so that timing from stepped runs does not fail the check.
    /// </summary>
    static void Near(float x, float y, GameObject moved)
    {
        Assert.InRange(moved.transform.position.x, x - 0.1f, x + 0.1f);
        Assert.InRange(moved.transform.position.y, y - 0.1f, y + 0.1f);
    }

    [Fact]
    public void MovingPlatformStartsLeftAndTurnsWhenBothAxesArrive()
    {
        // Starting the platform at (9, 9) shows it is placed at leftPoint at once rather than
        // gliding there.
        MovingPlatform platform = Make("Platform", 9, 9).AddComponent<MovingPlatform>();
        platform.leftPoint = Make("Left", 0, 0);
        platform.rightPoint = Make("Right", 4, 2);
        Run(0.04f);
        Near(0, 0, platform.gameObject);
        // The expected points imply about one unit per second on each axis: y reaches 2 after 2 s
        // while x is at 2, x alone goes on to 4 by 4 s, and only then does the platform head back,
        // reaching (2, 0) as y arrives first again.
        Run(2f);
        Near(2, 2, platform.gameObject);
        Run(2f);
        Near(4, 2, platform.gameObject);
        Run(2f);
        Near(2, 0, platform.gameObject);
    }

    [Fact]
    public void DissolvingPlatformGoesAfterALandingAndComesBack()
    {
        GameObject platform = Ground(0, -1, 4);
        SpriteRenderer sprite = platform.AddComponent<SpriteRenderer>();
        DissolvingPlatform dissolving = platform.AddComponent<DissolvingPlatform>();
        // With disolveTime 1 and reloadTime 2 the checks bracket each change: still solid at 0.9
        // s, gone by 1.1 s, the player below the platform by 1.6 s, and back by 3.2 s, about 2 s
        // after it vanished.
        dissolving.disolveTime = 1;
        dissolving.reloadTime = 2;
        GameObject player = Player(0, 0);
        Run(0.9f);
        Assert.True(platform.GetComponent<BoxCollider2D>().enabled && sprite.enabled);
        Run(0.2f);
        Assert.False(platform.GetComponent<BoxCollider2D>().enabled || sprite.enabled);
        Run(0.5f);
        Assert.True(player.transform.position.y < -1);
        Run(1.6f);
        Assert.True(platform.GetComponent<BoxCollider2D>().enabled && sprite.enabled);
    }

    /// <summary>
    /// Places a 1 by 1 button at x on the ground line and adds a ButtonTest door to its controls,
    /// returning the door so a test can read whether it is pressed.
    /// </summary>
    static ButtonTest PressurePlate(float x)
    {
        Button button = Make("Button", x, 0).AddComponent<Button>();
        Box(button.gameObject, 1, 1, true);
        ButtonTest door = Make("Door", 0, 5).AddComponent<ButtonTest>();
        button.controls.Add(door);
        return door;
    }

    [Fact]
    public void ButtonIsPressedWhileThePlayerStandsOnItAndLogs()
    {
        Ground(0, -1, 40);
        GameObject player = Player(0, 0);
        ButtonTest door = PressurePlate(3);
        Run(0.1f);
        Assert.False(door.pressed);
        // Console output is captured to find the logged text and is restored in finally, so a
        // failing assert does not leave later tests writing into this buffer.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Send(player, "Movement", new Vector2(1, 0));
            Run(0.4f);
            Assert.True(door.pressed);
            Assert.Contains("button test", log.ToString());
            // By now the player has walked past the button, so the press must end once nothing is
            // on it.
            Run(0.6f);
            Assert.False(door.pressed);
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void AButtonStaysPressedWhileThePlayerOrABoxRemainsOnIt()
    {
        Ground(0, -1, 40);
        GameObject player = Player(0, 0);
        ButtonTest door = PressurePlate(3);
        // The player walks onto the button and stops there, then the crate falls onto it from
        // above.
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.5f);
        Send(player, "Movement", new Vector2(0, 0));
        GameObject crate = Make("Box", 3, 3, "Box");
        Box(crate);
        crate.AddComponent<Rigidbody2D>();
        Run(1f);
        // Removing the crate while the player stays must keep the door pressed, so the button has
        // to track every object on it rather than react to the first one leaving.
        crate.transform.position = new Vector3(-5, 0);
        Run(0.04f);
        Assert.True(door.pressed);

        crate.transform.position = new Vector3(3, 0);
        Run(0.04f);
        // The roles swap here: the crate stays on the button and the player walks off.
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.6f);
        Assert.True(door.pressed);

        crate.transform.position = new Vector3(-5, 0);
        Run(0.04f);
        Assert.False(door.pressed);
    }

    [Fact]
    public void CollectableVanishesOnTouch()
    {
        Ground(0, -1, 40);
        GameObject player = Player(0, 0);
        GameObject collectable = Make("Collectable", 2, 0);
        Box(collectable, 0.5f, 0.5f, true);
        collectable.AddComponent<Collectable>();
        // A short run first shows the pickup survives until the player actually reaches it.
        Run(0.1f);
        Assert.True(collectable.activeSelf);
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.3f);
        Assert.False(collectable.activeSelf);
    }

    [Fact]
    public void HintShowsItsTextOnceAndTheBoxClearsAfterDisplayTime()
    {
        Ground(0, -1, 40);
        GameObject canvas = Make("uiCanvas", 0, 0, "uiCanvas");
        TextPrint print = canvas.AddComponent<TextPrint>();
        print.textBox = canvas.AddComponent<TextMeshProUGUI>();
        // With DisplayTime 1 the text is set at 0.9 s and cleared by 1.1 s; the player starts
        // inside the hint, so no movement is needed.
        print.DisplayTime = 1;
        GameObject player = Player(0, 0);
        GameObject hint = Make("Hint", 0, 0);
        Box(hint, 1, 1, true);
        hint.AddComponent<TextDisplay>().TextToDisplay = "Jump!";
        Run(0.9f);
        Assert.Equal("Jump!", print.textBox.text);
        Run(0.2f);
        Assert.Equal("", print.textBox.text);

        // Leaving and re-entering the hint must not show the text a second time.
        player.transform.position = new Vector3(5, 0);
        Run(0.1f);
        player.transform.position = new Vector3(0, 0);
        Run(0.1f);
        Assert.Equal("", print.textBox.text);
    }

    [Fact]
    public void LevelExitLoadsTheNextScene()
    {
        // Scenes are registered in order, so the scene after Level1 is Boss; the player starts
        // inside the exit, so one short step is enough to load it.
        Engine.Scenes(("Level1", () =>
        {
            Player(0, 0);
            Box(Make("Exit", 0, 0), 1, 1, true).gameObject.AddComponent<LoadNextLevel>();
        }), ("Boss", () => { }));
        Run(0.04f);
        Assert.Equal("Boss", SceneManager.GetActiveScene().name);
    }
}
