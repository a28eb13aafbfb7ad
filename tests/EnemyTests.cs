/*
 * Builds turrets, a boss, a patrol and a chaser around a player, runs timed frames and checks aim,
 * firing rate, pooling and movement. Turrets draw their shots from a shared ProjectileBuffer while
 * the boss keeps its own list, and a shot counts as back in the pool when it is inactive. Shots
 * start at ProjectilePosition, one unit from the shooter toward the player, which the distances
 * below rely on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 10 to 13: the turret, the boss's fire, the patrol and the chaser.
/// </summary>
public class EnemyTests : GameTest
{
    static GameObject ProjectilePrefab(float speed, float lifeTime)
    {
        GameObject projectile = Engine.Prefab("Projectile");
        Box(projectile, 0.2f, 0.2f);
        Projectile flight = projectile.AddComponent<Projectile>();
        flight.MoveSpeed = speed;
        flight.LifeTime = lifeTime;
        return projectile;
    }

    static GameObject Spawner(GameObject projectile, int count)
    {
        GameObject spawner = Engine.Prefab("ProjectileSpawner");
        spawner.tag = "ProjectileSpawner";
        ProjectileBuffer buffer = spawner.AddComponent<ProjectileBuffer>();
        buffer.projectile = projectile;
        buffer.projectileCount = count;
        return spawner;
    }

    /// <summary>
    /// A rotor on the shooter, with ProjectilePosition one unit along the rotor's right, turned so
    /// that its up axis points the same way.
    /// </summary>
    static (GameObject, GameObject) Rotor(GameObject shooter)
    {
        GameObject rotor = Make("Rotor", 0, 0);
        rotor.transform.parent = shooter.transform;
        rotor.transform.localPosition = new Vector3(0, 0);
        GameObject position = Make("ProjectilePosition", 0, 0);
        position.transform.parent = rotor.transform;
        position.transform.localPosition = new Vector3(1, 0);
        position.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        return (rotor, position);
    }

    static Enemy2Fire Turret(float x, GameObject spawner, float fireDelay)
    {
        Enemy2Fire turret = Make("Turret", x, 0).AddComponent<Enemy2Fire>();
        (turret.ProjectileRotor, turret.ProjectilePosition) = Rotor(turret.gameObject);
        turret.ProjectileSpawner = spawner;
        turret.fireDelay = fireDelay;
        turret.maxDistance = 10;
        return turret;
    }

    [Fact]
    public void TurretFiresTowardThePlayerAndTheShotReturnsToThePoolOnAHit()
    {
        Ground(0, -1, 40);
        GameObject player = Player(0, 0);
        // At speed 5 from x 5, the shot reaches the player's edge at x 0.5 in under a second, so
        // by 4.1 s it has hit, gone inactive and taken one of the 5 health.
        Enemy2Fire turret = Turret(6, Spawner(ProjectilePrefab(5, 10), 3), 3);
        Run(3.1f);
        GameObject shot = Assert.Single(turret.projectiles, p => p.activeSelf);
        Assert.Equal(-1, shot.transform.up.x, 3);
        Assert.Equal(-1, turret.ProjectileRotor.transform.right.x, 3);

        Run(1f);
        Assert.False(shot.activeSelf);
        Assert.Equal(4, player.GetComponent<PlayerVariables>().health);
    }

    [Fact]
    public void TurretsShareOneBufferAndOnlyOneInRangeFiresUpToTheCount()
    {
        Ground(0, -1, 20);
        Player(0, 0);
        GameObject spawner = Spawner(ProjectilePrefab(1, 10), 2);
        Enemy2Fire near = Turret(8, spawner, 1);
        // Only near, 8 units away, is within maxDistance 10 of the player; far, at 30, must not
        // fire.
        Enemy2Fire far = Turret(30, spawner, 1);
        Run(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("ProjectileSpawner"));
        Assert.Same(near.projectiles, far.projectiles);
        Assert.Equal(2, near.projectiles.Count);

        Run(1.1f);
        Assert.Single(near.projectiles, p => p.activeSelf);
        // At speed 1 the first shot, fired at about 1 s from x 7, is still near x 4 at 4.1 s, so
        // none have returned; firing each second would want four shots, but the count of 2 caps
        // it.
        Run(3f);
        Assert.Equal(2, near.projectiles.Count(p => p.activeSelf));
    }

    [Fact]
    public void AShotGoesBackToThePoolAfterItsLifeTime()
    {
        Ground(0, -1, 20);
        Player(0, 0);
        Enemy2Fire turret = Turret(6, Spawner(ProjectilePrefab(2, 0.5f), 1), 1);
        Run(1.1f);
        GameObject shot = Assert.Single(turret.projectiles, p => p.activeSelf);
        // A life of 0.5 s at speed 2 carries the shot from x 5 to x 4, well short of the player,
        // so only its lifetime can have pooled it.
        Run(0.5f);
        Assert.False(shot.activeSelf);
        Assert.InRange(shot.transform.position.x, 3.9f, 4.1f);
    }

    [Fact]
    public void BossAimsAndFiresFromItsOwnPool()
    {
        Player(0, 0);
        BossFire boss = Make("Boss", 0, 6, "Boss").AddComponent<BossFire>();
        (boss.ProjectileRotor, boss.ProjectilePosition) = Rotor(boss.gameObject);
        boss.projectile = ProjectilePrefab(1, 10);
        boss.projectileCount = 3;
        boss.fireDelay = 1;
        Run(1.1f);
        // At speed 1 from y 5 the first shot is still flying a second later, so the second shot
        // makes two active.
        Assert.Equal(3, boss.projectiles.Count);
        GameObject shot = Assert.Single(boss.projectiles, p => p.activeSelf);
        Assert.Equal(-1, shot.transform.up.y, 3);
        Assert.Equal(-1, boss.ProjectileRotor.transform.right.y, 3);

        Run(1f);
        Assert.Equal(2, boss.projectiles.Count(p => p.activeSelf));
    }

    [Fact]
    public void PatrolGoesBackAndForthBetweenItsPoints()
    {
        MoveBetweenPointsX patrol = Make("Enemy", 0, 0).AddComponent<MoveBetweenPointsX>();
        patrol.leftPoint = Make("Left", -2, 0);
        patrol.rightPoint = Make("Right", 2, 0);
        patrol.MoveSpeed = 2;
        Run(1f);
        Assert.InRange(patrol.transform.position.x, 1.9f, 2.1f);
        Run(1f);
        Assert.InRange(patrol.transform.position.x, -0.1f, 0.1f);
        // Speed 2 from x 0 reaches the right point 2 at 1 s and is back at 0 at 2 s; then 1 s to
        // -2 and 0.5 s back gives -1 at 3.5 s.
        Run(1.5f);
        Assert.InRange(patrol.transform.position.x, -1.2f, -0.8f);
    }

    [Fact]
    public void ChaserFollowsThePlayerInsideItsTriggerAndThenGoesHome()
    {
        Ground(0, -1, 60);
        GameObject player = Player(3, 0);
        SinglePoint chaser = Make("Chaser", 5, 0).AddComponent<SinglePoint>();
        // The 6-wide trigger moves with the chaser; from x 5 it spans 2 to 8, so the player at 3
        // starts inside it.
        Box(chaser.gameObject, 6, 1, true);
        Run(1f);
        Assert.True(chaser.withinDistance);
        Assert.InRange(chaser.transform.position.x, 3.9f, 4.1f);

        // Walking left at 5 for a second takes the player past the trigger, which from about x 4
        // reaches only to 1; the chaser then heads back to its start at x 5.
        Send(player, "Movement", new Vector2(-1, 0));
        Run(1f);
        Assert.False(chaser.withinDistance);
        Run(3f);
        Assert.InRange(chaser.transform.position.x, 4.9f, 5.1f);
    }
}
