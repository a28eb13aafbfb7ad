using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Clears the Unity stand-in before each test and makes the objects a scene would hold.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Clear();
    }

    protected static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    protected static BoxCollider2D Box(GameObject owner, float width = 1, float height = 1, bool trigger = false)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    protected static GameObject Ground(float x, float y, float width, float height = 1)
    {
        GameObject ground = Make("Ground", x, y);
        ground.layer = LayerMask.NameToLayer("Platforms");
        Box(ground, width, height);
        return ground;
    }

    /// <summary>
    /// The player as the levels hold it, with moveSpeed 5, jumpForce 7, dashSpeed 10 and the dash
    /// unlocked.
    /// </summary>
    protected static GameObject Player(float x, float y)
    {
        GameObject player = Make("Player", x, y, "Player");
        player.AddComponent<Rigidbody2D>();
        Box(player);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        Movement movement = player.AddComponent<Movement>();
        movement.moveSpeed = 5;
        movement.jumpForce = 7;
        movement.dashSpeed = 10;
        movement.dashUnlocked = true;
        player.AddComponent<MiscPlayerInput>();
        player.AddComponent<PlayerVariables>();
        return player;
    }

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
            Engine.Frame(0.02f);
    }

    /// <summary>
    /// An Input System action, sent as PlayerInput sends it.
    /// </summary>
    protected static void Send(GameObject player, string action, object value = null)
    {
        player.SendMessage("On" + action, new InputValue(value));
    }
}
