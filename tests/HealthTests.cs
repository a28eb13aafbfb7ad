/*
 * Puts the player beside an enemy, a checkpoint or a health bar, runs frames and checks health,
 * the invulnerable spell with its flashing sprite, the respawn and the slider. Health starts at 5,
 * as the slider's maximum shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 7 to 9: damage and i-frames, checkpoints and respawning, the health bar.
/// </summary>
public class HealthTests : GameTest
{
    [Fact]
    public void ContactTakesHealthThenIFramesIgnoreDamageWhileTheSpriteFlashes()
    {
        Ground(0, -1, 20);
        GameObject player = Player(0, 0);
        GameObject enemy = Make("Enemy", 2, 0);
        Box(enemy);
        enemy.AddComponent<PlayerCollision>();
        PlayerVariables variables = player.GetComponent<PlayerVariables>();
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        Run(0.1f);
        Send(player, "Movement", new Vector2(1, 0));
        Run(0.3f);
        Send(player, "Movement", new Vector2(0, 0));
        // Walking right at 5 for 0.3 s brings the player into the enemy at x 2, costing one of the
        // 5 health.
        Assert.Equal(4, variables.health);

        variables.Damage(1);
        Assert.Equal(4, variables.health);
        int flashes = 0;
        // 150 frames are 3 s; 12 to 16 visibility changes must end with the sprite on, and the
        // next Damage counting shows the i-frames are over by then.
        for (int frame = 0; frame < 150; frame++)
        {
            bool visible = sprite.enabled;
            Engine.Frame(0.02f);
            if (sprite.enabled != visible)
                flashes++;
        }
        Assert.InRange(flashes, 12, 16);
        Assert.True(sprite.enabled);
        variables.Damage(1);
        Assert.Equal(3, variables.health);
    }

    [Fact]
    public void ALethalHitRestoresHealthAtTheLastCheckpoint()
    {
        Ground(0, -1, 20);
        GameObject checkpoint = Make("Checkpoint", 0, 0);
        Box(checkpoint, 1, 1, true);
        checkpoint.AddComponent<Checkpoint>();
        GameObject player = Player(0, 0);
        PlayerVariables variables = player.GetComponent<PlayerVariables>();
        Run(0.1f);
        Send(player, "Movement", new Vector2(1, 0));
        Run(1f);

        variables.Damage(2);
        Assert.Equal(3, variables.health);
        variables.healthMax = 4;
        Run(3.1f);
        // Health 3 minus 3 is lethal, and the player comes back with the new healthMax of 4 at the
        // checkpoint's x 0; the 3.1 s wait lets the first hit's i-frames lapse.
        variables.Damage(3);
        Assert.Equal(4, variables.health);
        Assert.Equal(0, player.transform.position.x);
    }

    [Fact]
    public void HealthBarStartsFullAndFollowsHealth()
    {
        GameObject player = Player(0, 0);
        Slider slider = Make("HealthBar", 0, 0).AddComponent<Slider>();
        slider.gameObject.AddComponent<HealthBar>().slider = slider;
        Run(0.02f);
        Assert.Equal(5, slider.maxValue);
        Assert.Equal(5, slider.value);

        player.GetComponent<PlayerVariables>().Damage(2);
        Run(0.02f);
        Assert.Equal(3, slider.value);
    }
}
