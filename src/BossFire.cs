/*
 * Keeps a pool of inactive projectile copies and, each frame, turns a rotor to face the player.
 * Once fireDelay seconds have passed since the last shot, it reactivates the first idle copy at
 * ProjectilePosition. Start fills the pool and finds the player, and Update relies on both. A copy
 * returns to the pool by being deactivated, so no more copies are live than the list holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossFire : MonoBehaviour
{
    public int projectileCount = 10;
    public GameObject player;
    /// <summary>
    /// Start appends projectileCount new copies to whatever this list already holds.
    /// </summary>
    public List<GameObject> projectiles;
    public GameObject projectile;

    public GameObject ProjectileRotor;
    public GameObject ProjectilePosition;
    public GameObject ProjectileSpawner;

    public float fireDelay = 5f; //Delay between projectile spawns in seconds
    /// <summary>
    /// Time.time of the last shot, or of Start; a shot is due once Time.time &gt;= timerStart +
    /// fireDelay.
    /// </summary>
    public float timerStart;

    // Start is called before the first frame update
    void Start()
    {
        timerStart = Time.time;
        player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
            Debug.Log("Player was not found");

        //Limit Number of Pojectiles
        for (int i = 0; i < projectileCount; i++)
        {
            GameObject tempProjectile = Instantiate(projectile);
            tempProjectile.transform.parent = null;
            tempProjectile.SetActive(false);
            projectiles.Add(tempProjectile);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Atan2 of the offset gives the world angle in degrees: with the player straight above,
        // direction is (0, 1), which gives 90, so the rotor turns 90 degrees about z.
        Vector2 direction = player.transform.position - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        ProjectileRotor.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        if (Time.time >= timerStart + fireDelay)
        {
            // The first inactive copy in list order is used; if every copy is active, timerStart
            // is left alone, so a shot is tried again every frame until a copy frees up.
            GameObject newProjectile = null;
            foreach (GameObject projectile in projectiles)
            {
                if (!projectile.activeSelf)
                {
                    newProjectile = projectile;
                    break;
                }
            }

            if (newProjectile != null)
            {
                newProjectile.SetActive(true);
                // The copy takes the muzzle's rotation, and Projectile moves along its own up
                // axis, so this rotation sets the direction of travel.
                newProjectile.transform.SetPositionAndRotation(ProjectilePosition.transform.position, ProjectilePosition.transform.rotation);
                timerStart = Time.time;
            }
        }
    }
}
