/*
 * Builds a player on flat ground, at times with crates or a wall, sends it Input System actions
 * and checks velocity, position, facing, animation and jump state after timed frames. Other tests
 * cover holding a crate, pausing with its scene reloads, and switching between two worlds. The
 * numbers follow moveSpeed 5, jumpForce 7 and dashSpeed 10, and a 20-wide ground spans x -10 to
 * 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1 to 6: the player's walk, jump, dash, grab, pause and world switch, and the rules they
/// rest on.
/// </summary>
public class PlayerTests : GameTest
{
    static GameObject Crate(float x, float y)
    {
        GameObject crate = Make("Box", x, y, "Box");
        crate.layer = LayerMask.NameToLayer("Platforms");
        Box(crate);
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<Grabbable>();
        return crate;
    }

    [Fact]
    public void WalkSetsVelocityFacingAndAnimation()
    {
        Ground(0, -1, 20);
        GameObject player = Player(0, 0);
        Run(0.1f);
        Assert.Equal("WizardIdle", player.GetComponent<Animator>().playing);

        Send(player, "Movement", new Vector2(-1, 0));
        Run(0.2f);
        // Left at moveSpeed 5 gives velocity -5, and 0.2 s of it moves the player to x -1; flipX
        // stays true after stopping, so facing keeps the last direction.
        Assert.Equal(-5, player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1, player.transform.position.x, 2);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal("WizardWalk", player.GetComponent<Animator>().playing);

        Send(player, "Movement", new Vector2(0, 0));
        Run(0.1f);
        Assert.Equal("WizardIdle", player.GetComponent<Animator>().playing);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void JumpRisesFallsAndLandsGrounded()
    {
        Ground(0, -1, 20);
        GameObject player = Player(0, 0);
        Movement movement = player.GetComponent<Movement>();
        Run(0.1f);

        Send(player, "Jump");
        Assert.Equal(7, player.GetComponent<Rigidbody2D>().velocity.y);
        Run(0.9f);
        Assert.True(player.transform.position.y > 1);
        Assert.Equal("WizardJump", player.GetComponent<Animator>().playing);
        Assert.Equal(Movement.JumpState.Falling, movement.currentJumpState);

        Run(1f);
        Assert.Equal(Movement.JumpState.Grounded, movement.currentJumpState);
        Assert.Equal(0, player.transform.position.y, 2);

        // Walking right for 2.2 s at 5 would reach x 11, past the ground's edge at 10, so the
        // player is falling and a jump there leaves the downward velocity.
        Send(player, "Movement", new Vector2(1, 0));
        Run(2.2f);
        Assert.Equal(Movement.JumpState.Falling, movement.currentJumpState);
        Send(player, "Jump");
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 0);
    }

    [Fact]
    public void JumpIsRefusedInTheAirAndWhileHoldingABox()
    {
        Ground(0, -1, 20);
        GameObject player = Player(0, 0);
        Crate(1, 0);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Run(0.1f);
        Send(player, "Jump");
        Run(0.2f);
        float risingSpeed = body.velocity.y;
        Send(player, "Jump");
        Assert.Equal(risingSpeed, body.velocity.y);

        // After 2 s the player has landed beside the crate at x 1, facing right, so Grab holds it,
        // and a jump then leaves vertical velocity at 0.
        Run(2f);
        Send(player, "Grab");
        Send(player, "Jump");
        Assert.Equal(0, body.velocity.y);
    }

    [Fact]
    public void DashBurstsAlongTheInputAndTakesSteeringUntilLanding()
    {
        Ground(0, -1, 60);
        GameObject player = Player(0, 0);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Run(0.1f);
        Send(player, "Movement", new Vector2(1, 0));
        Send(player, "Dash");
        Send(player, "Movement", new Vector2(-1, 0));
        // On the ground the dash does not hold: 0.1 s later the left input alone sets velocity x
        // to -5.
        Run(0.1f);
        Assert.Equal(-5, body.velocity.x);

        Send(player, "Jump");
        Run(0.7f);

        Send(player, "Movement", new Vector2(1, 0));
        // In the air, 0.7 s after jumping, a dash sets velocity to exactly (10, 0) at once and
        // keeps x at 10 against left input for the next 0.5 s.
        Send(player, "Dash");
        Assert.Equal(10, body.velocity.x);
        Assert.Equal(0, body.velocity.y);
        Run(0.1f);
        Assert.Equal("WizardDashEffect", player.GetComponent<Animator>().playing);

        Send(player, "Movement", new Vector2(-1, 0));
        Run(0.5f);
        Assert.Equal(10, body.velocity.x);
        Assert.Equal("WizardJump", player.GetComponent<Animator>().playing);

        // Landing within this further 0.5 s hands steering back, so the left input gives -5.
        Run(0.5f);
        Assert.Equal(-5, body.velocity.x);
    }

    [Fact]
    public void OnlyOneDashUntilTheNextLanding()
    {
        Ground(0, -1, 60);
        GameObject player = Player(0, 0);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Run(0.1f);
        Send(player, "Jump");
        Run(0.2f);
        Send(player, "Movement", new Vector2(1, 0));
        Send(player, "Dash");
        Send(player, "Movement", new Vector2(-1, 0));
        Send(player, "Dash");
        // The second dash, now with left input, is refused, so velocity stays 10.
        Assert.Equal(10, body.velocity.x);

        Run(1f);
        Send(player, "Jump");
        Run(0.2f);
        // Landing during the 1 s wait restored the dash; with the left input still held it now
        // gives -10.
        Send(player, "Dash");
        Assert.Equal(-10, body.velocity.x);
    }

    [Fact]
    public void InTheAirPushingTowardAnAdjacentWallStopsXVelocity()
    {
        Ground(0, -1, 20);
        // The wall spans x 0.5 to 1.5; the player's 0.8-wide box at x 0.02 ends at 0.42, a gap of
        // 0.08, and at moveSpeed 1 a frame would cover only 0.02 of it.
        Ground(1, 3, 1, 8);
        GameObject player = Player(0.02f, 0);
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1);
        player.GetComponent<Movement>().moveSpeed = 1;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Run(0.1f);

        Send(player, "Jump");
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.02f);
        // Pushing into the adjacent wall in the air gives velocity 0 and no movement, while
        // pushing away gives the full -1.
        Assert.Equal(0, body.velocity.x);
        Assert.Equal(0.02f, player.transform.position.x, 4);

        Send(player, "Movement", new Vector2(-1, 0));
        Run(0.02f);
        Assert.Equal(-1, body.velocity.x);
    }

    [Fact]
    public void GrabHoldsTheFacingBoxWhichMovesWithThePlayerUntilLetGo()
    {
        Ground(0, -1, 20);
        GameObject player = Player(0, 0);
        // The crate spans -1.1 to -0.1, overlapping the left side of the player's -0.5 to 0.5 box.
        GameObject crate = Crate(-0.6f, 0);
        Run(0.1f);
        // Turning left and stopping with no frame between faces the player left without moving it,
        // so Grab takes the crate on that side.
        Send(player, "Movement", new Vector2(-1, 0));
        Send(player, "Movement", new Vector2(0, 0));

        Send(player, "Grab");
        Assert.Same(player.transform, crate.transform.parent);
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.2f);
        Assert.Equal(1, player.transform.position.x, 2);
        // Once held, the crate rides 0.75 left of the player rather than at its first 0.6 offset:
        // after 0.2 s at 5 the player is at 1 and the crate at 0.25.
        Assert.Equal(player.transform.position.x - 0.75f, crate.transform.position.x, 3);
        Send(player, "Dash");
        // Dash is refused while holding, so velocity stays at the walking 5.
        Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.x);

        Send(player, "Grab");
        Assert.Null(crate.transform.parent);
        Run(0.2f);
        // Let go, the crate stays at 0.25 while the player walks on to the right.
        Assert.Equal(0.25f, crate.transform.position.x, 2);
    }

    [Fact]
    public void PauseStopsTimeAndTheMenuResumesRestartsOrLeaves()
    {
        Engine.Scenes(("MainMenu", () => { }), ("Level1", () =>
        {
            Player(0, 0);
            GameObject canvas = Make("uiCanvas", 0, 0, "uiCanvas");
            canvas.AddComponent<PauseMenu>().PauseScreenGroup = canvas.AddComponent<CanvasGroup>();
        }));
        SceneManager.LoadScene("Level1");
        Run(0.04f);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        PauseMenu menu = GameObject.FindGameObjectWithTag("uiCanvas").GetComponent<PauseMenu>();
        Assert.Equal(0, menu.PauseScreenGroup.alpha);

        Send(player, "Pause");
        Assert.Equal(1, menu.PauseScreenGroup.alpha);
        Assert.True(menu.PauseScreenGroup.interactable && menu.PauseScreenGroup.blocksRaycasts);
        float pausedAt = Time.time;
        // Level1 has no ground, so the player is falling; an unchanged height while paused shows
        // physics stopped as well as Time.time.
        float height = player.transform.position.y;
        Run(0.1f);
        Assert.Equal(pausedAt, Time.time);
        Assert.Equal(height, player.transform.position.y);

        menu.Resume();
        Assert.Equal(0, menu.PauseScreenGroup.alpha);
        Assert.False(menu.PauseScreenGroup.interactable || menu.PauseScreenGroup.blocksRaycasts);
        Assert.Equal(1, Time.timeScale);

        Send(player, "Pause");
        // Restart from a paused state must reload index 1 with a new player and put timeScale back
        // to 1; MainMenu below is checked the same way for index 0.
        menu.Restart();
        Run(0.04f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(player, GameObject.FindGameObjectWithTag("Player"));
        Assert.Equal(1, Time.timeScale);

        Send(GameObject.FindGameObjectWithTag("Player"), "Pause");
        GameObject.FindGameObjectWithTag("uiCanvas").GetComponent<PauseMenu>().MainMenu();
        Run(0.02f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SwitchLeavesExactlyOneWorldActive()
    {
        GameObject player = Player(0, 0);
        SwitchScene switcher = player.AddComponent<SwitchScene>();
        switcher.Dream = Make("Dream", 0, 0);
        switcher.Nightmare = Make("Nightmare", 0, 0);
        // The ground is a child of Nightmare, so it turns on and off with that world.
        Ground(0, -1, 4).transform.parent = switcher.Nightmare.transform;
        Run(0.02f);

        Send(player, "Switch");
        Assert.False(switcher.Dream.activeSelf);
        Assert.True(switcher.Nightmare.activeSelf);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Untagged"));
        Send(player, "Switch");
        Assert.True(switcher.Dream.activeSelf);
        Assert.False(switcher.Nightmare.activeSelf);
    }
}
