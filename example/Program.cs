using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, played on the Unity stand-in: builds the game's four scenes in code, sends
/// typed input as the Input System and the UI would, runs frames and prints what a screen would
/// show. Every result comes from the game's scripts.
/// </summary>
public static class Program
{
    const float FrameLength = 0.02f;
    const string Help = "Commands: Movement X Y | Jump | Dash | Grab | Pause | Switch | click Component.Method | wait SECONDS | type TEXT";

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Engine.Scenes(("MainMenu", MainMenu), ("Level1", Level1), ("Boss", Boss), ("Credits", Credits));
        Engine.Frame(FrameLength);
        Show();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Handle(line.Trim().Split(' ', 2));
            Show();
        }
    }

    static void Handle(string[] words)
    {
        switch (words[0])
        {
            case "Movement":
                string[] xy = words.Length > 1 ? words[1].Split(' ') : new string[0];
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                    Act("OnMovement", new Vector2(x, y));
                else
                    Console.WriteLine(Help);
                break;
            case "Jump":
            case "Dash":
            case "Grab":
            case "Pause":
            case "Switch":
                Act("On" + words[0], null);
                break;
            case "click":
                string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
                Component holder = target.Length == 2 ? Engine.Live().Select(o => o.GetComponent(target[0])).FirstOrDefault(c => c != null) : null;
                if (holder != null && holder.GetType().GetMethod(target[1]) != null)
                {
                    holder.GetType().GetMethod(target[1]).Invoke(holder, null);
                    Step();
                }
                else
                    Console.WriteLine("Nothing to click for " + (words.Length > 1 ? words[1] : "") + " here");
                break;
            case "wait":
                if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    for (int frame = 0; frame < Math.Round(seconds / FrameLength); frame++)
                        Step();
                }
                else
                    Console.WriteLine(Help);
                break;
            case "type":
                string digits = "", phone = "";
                int digitsPos = 0, phonePos = 0;
                foreach (char ch in words.Length > 1 ? words[1] : "")
                {
                    new TMP_DigitValidator().Validate(ref digits, ref digitsPos, ch);
                    new TMP_PhoneNumberValidator().Validate(ref phone, ref phonePos, ch);
                }
                Console.WriteLine("Digit field: \"" + digits + "\"  Phone field: \"" + phone + "\"");
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>
    /// Sends an action to the player as PlayerInput does, then runs a frame.
    /// </summary>
    static void Act(string message, object value)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
        {
            Console.WriteLine("No player in this scene");
            return;
        }
        player.SendMessage(message, new InputValue(value));
        Step();
    }

    /// <summary>
    /// A frame, and one more after a scene load so that the new scene has started when shown.
    /// </summary>
    static void Step()
    {
        if (Engine.Frame(FrameLength))
            Engine.Frame(FrameLength);
    }

    static void Show()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}  time {1:F2}", SceneManager.GetActiveScene().name, Time.time));
        foreach (GameObject shown in Engine.Live())
        {
            string line = "   " + shown.name + " " + (Vector2)shown.transform.position;
            if (shown.GetComponent<Animator>() != null)
                line += " " + shown.GetComponent<Animator>().playing;
            if (shown.GetComponent<SpriteRenderer>() != null && !shown.GetComponent<SpriteRenderer>().enabled)
                line += " hidden";
            if (shown.GetComponent<SpriteRenderer>() != null && shown.GetComponent<SpriteRenderer>().flipX)
                line += " flipped";
            if (shown.GetComponent<CanvasGroup>() != null)
                line += " alpha " + shown.GetComponent<CanvasGroup>().alpha.ToString(CultureInfo.InvariantCulture);
            if (shown.GetComponent<Slider>() != null)
                line += " value " + shown.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture);
            if (shown.GetComponent<TextMeshProUGUI>() != null)
                line += " text \"" + shown.GetComponent<TextMeshProUGUI>().text + "\"";
            if (shown.GetComponent<PlayerVariables>() != null)
                line += " health " + shown.GetComponent<PlayerVariables>().health + " velocity " + shown.GetComponent<Rigidbody2D>().velocity;
            Console.WriteLine(line);
        }
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    static BoxCollider2D Collider(GameObject owner, float width, float height, bool trigger = false)
    {
        BoxCollider2D collider = owner.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return collider;
    }

    static GameObject Platform(string name, float x, float y, float width, GameObject parent = null)
    {
        GameObject platform = Make(name, x, y, parent);
        platform.layer = LayerMask.NameToLayer("Platforms");
        Collider(platform, width, 1);
        platform.AddComponent<SpriteRenderer>();
        return platform;
    }

    static CanvasGroup Panel(string name)
    {
        return Make(name, 0, 0).AddComponent<CanvasGroup>();
    }

    static void MainMenu()
    {
        MenuManager menu = Make("Menu", 0, 0).AddComponent<MenuManager>();
        menu.mainMenu = Panel("MainPanel");
        menu.controlsMenu = Panel("ControlsPanel");
        menu.levelMenu = Panel("LevelPanel");
        Make("HelpButton", 0, -2).AddComponent<HelpButton>();
    }

    /// <summary>
    /// The player on a checkpoint, then the uiCanvas, the health bar and the ground.
    /// </summary>
    static GameObject PlayerOnGround(float groundWidth)
    {
        Collider(Make("Checkpoint", 0, 0), 1, 1, true).gameObject.AddComponent<Checkpoint>();
        GameObject player = Make("Player", 0, 0, null, "Player");
        player.AddComponent<Rigidbody2D>();
        Collider(player, 1, 1);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        Movement movement = player.AddComponent<Movement>();
        movement.moveSpeed = 5;
        movement.jumpForce = 7;
        movement.dashSpeed = 10;
        movement.dashUnlocked = true;
        player.AddComponent<MiscPlayerInput>();
        player.AddComponent<PlayerVariables>();
        player.AddComponent<SwitchScene>();

        GameObject canvas = Make("uiCanvas", 0, 0, null, "uiCanvas");
        canvas.AddComponent<PauseMenu>().PauseScreenGroup = Make("PausePanel", 0, 0, canvas).AddComponent<CanvasGroup>();
        canvas.AddComponent<TextPrint>().textBox = Make("TextBox", 0, 0, canvas).AddComponent<TextMeshProUGUI>();
        GameObject bar = Make("HealthBar", 0, 0, canvas);
        bar.AddComponent<HealthBar>().slider = bar.AddComponent<Slider>();
        Platform("Ground", groundWidth / 2 - 5, -1, groundWidth);
        return player;
    }

    /// <summary>
    /// A rotor on the shooter and, one unit along its right, ProjectilePosition turned so that
    /// its up axis, along which shots fly, points the same way.
    /// </summary>
    static (GameObject, GameObject) Rotor(GameObject shooter)
    {
        GameObject rotor = Make("Rotor", shooter.transform.position.x, shooter.transform.position.y, shooter);
        GameObject position = Make("ProjectilePosition", shooter.transform.position.x + 1, shooter.transform.position.y, rotor);
        position.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        return (rotor, position);
    }

    static GameObject ProjectilePrefab()
    {
        GameObject projectile = Engine.Prefab("Projectile");
        Collider(projectile, 0.5f, 0.5f);
        projectile.AddComponent<Projectile>().MoveSpeed = 3;
        return projectile;
    }

    static void Level1()
    {
        GameObject player = PlayerOnGround(46);
        GameObject box = Make("Box", 1, 0, null, "Box");
        box.layer = LayerMask.NameToLayer("Platforms");
        Collider(box, 1, 1);
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<Grabbable>();

        Button button = Collider(Make("Button", 4, 0), 1, 1, true).gameObject.AddComponent<Button>();
        button.controls.Add(Make("ButtonTest", 4, 3).AddComponent<ButtonTest>());
        Collider(Make("Collectable", 6, 0), 1, 1, true).gameObject.AddComponent<Collectable>();
        Collider(Make("Hint", 8, 0), 1, 1, true).gameObject.AddComponent<TextDisplay>().TextToDisplay = "Switch changes worlds";

        DissolvingPlatform dissolving = Platform("DissolvingPlatform", 11, 1, 2).AddComponent<DissolvingPlatform>();
        dissolving.disolveTime = 1;
        dissolving.reloadTime = 3;
        MovingPlatform moving = Platform("MovingPlatform", 14, 3, 2).AddComponent<MovingPlatform>();
        moving.leftPoint = Make("MovingLeft", 14, 3);
        moving.rightPoint = Make("MovingRight", 17, 3);

        GameObject patrol = Make("Patrol", 21, 0);
        Collider(patrol, 1, 1);
        patrol.AddComponent<PlayerCollision>();
        MoveBetweenPointsX between = patrol.AddComponent<MoveBetweenPointsX>();
        between.leftPoint = Make("PatrolLeft", 21, 0);
        between.rightPoint = Make("PatrolRight", 23, 0);
        Collider(Make("Chaser", 28, 0), 6, 1, true).gameObject.AddComponent<SinglePoint>();

        GameObject spawner = Engine.Prefab("ProjectileSpawner");
        spawner.tag = "ProjectileSpawner";
        ProjectileBuffer buffer = spawner.AddComponent<ProjectileBuffer>();
        buffer.projectile = ProjectilePrefab();
        buffer.projectileCount = 3;
        Enemy2Fire turret = Make("Turret", 33, 4).AddComponent<Enemy2Fire>();
        (turret.ProjectileRotor, turret.ProjectilePosition) = Rotor(turret.gameObject);
        turret.ProjectileSpawner = spawner;
        turret.maxDistance = 8;
        turret.fireDelay = 2;

        SwitchScene worlds = player.GetComponent<SwitchScene>();
        worlds.Dream = Make("Dream", 0, 0);
        Platform("DreamPlatform", 36, 3, 2, worlds.Dream);
        worlds.Nightmare = Make("Nightmare", 0, 0);
        Platform("NightmarePlatform", 37, 4, 2, worlds.Nightmare);
        worlds.Nightmare.SetActive(false);
        Collider(Make("Exit", 40, 0), 1, 1, true).gameObject.AddComponent<LoadNextLevel>();
    }

    static void Boss()
    {
        PlayerOnGround(30).AddComponent<PlayerButton>();
        GameObject boss = Make("Boss", 6, 5, null, "Boss");
        boss.AddComponent<WinCheck>().Tomb = Make("Tomb", 12, 0);
        boss.AddComponent<BossFire>().projectile = ProjectilePrefab();
        (boss.GetComponent<BossFire>().ProjectileRotor, boss.GetComponent<BossFire>().ProjectilePosition) = Rotor(boss);
        boss.GetComponent<BossFire>().projectileCount = 3;
        boss.GetComponent<WinCheck>().Tomb.AddComponent<LoadCredits>().delay = 3;
        foreach (int x in new[] { 3, 9 })
        {
            Pot pot = Collider(Make("Pot", x, 0, null, "Pot"), 1, 1, true).gameObject.AddComponent<Pot>();
            pot.flower = Make("Flower", x, 1, pot.gameObject);
        }
        Make("Camera", 0, 0).AddComponent<Camera>();
    }

    static void Credits()
    {
        Make("CreditsText", 0, -5).AddComponent<ScrollingText>();
        Make("CreditsTimer", 0, 0).AddComponent<LoadMainMenu>().creditTime = 10;
    }
}
