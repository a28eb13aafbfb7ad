/*
 * Aims at the player and fires pooled projectiles, but only while the player is within
 * maxDistance. Start finds the player and the object tagged ProjectileSpawner, instantiating the
 * ProjectileSpawner prefab if none exists. It then takes that object's ProjectileBuffer list, so
 * every turret of this kind draws from the same copies. A shot uses the first inactive copy, and
 * the timer resets only when a shot goes out.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy2Fire : MonoBehaviour
{
    public GameObject player;

    public int maxDistance = 150;
    public string playerTag = "Player";

    public GameObject ProjectileRotor;
    public GameObject ProjectilePosition;
    public List<GameObject> projectiles;
    public GameObject ProjectileSpawner;

    public float fireDelay = 5f; //Delay between projectile spawns in seconds
    public float timerStart;

    // Start is called before the first frame update
    void Start()
    {
        timerStart = Time.time;
        player = GameObject.FindGameObjectWithTag(playerTag);
        if (player == null)
            Debug.Log("Player was not found");

        // Only a turret that finds no tagged spawner creates one; later turrets find it by tag
        // only if the instantiated object carries that tag.
        GameObject buffer = GameObject.FindGameObjectWithTag("ProjectileSpawner");
        if (buffer == null)
        {
            buffer = Instantiate(ProjectileSpawner);
            buffer.transform.parent = null;
        }

        // The List is a reference type, so this field refers to the buffer's own list, not a copy.
        // The buffer fills the list in its own Start, so a newly created buffer can leave it empty
        // at first, and no shot goes out until copies exist.
        projectiles = buffer.GetComponent<ProjectileBuffer>().projectiles;
    }

    // Update is called once per frame
    void Update()
    {
        // Outside range the timer is not reset, so a player who returns after more than fireDelay
        // seconds is fired on at once.
        float distance = Vector2.Distance(player.transform.position, transform.position);
        if (distance <= maxDistance)
        {
            Vector2 direction = player.transform.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            ProjectileRotor.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

            if(Time.time >= timerStart + fireDelay)
            {
                GameObject newProjectile = null;
                foreach (GameObject projectile in projectiles)
                {
                    if (!projectile.activeSelf)
                    {
                        newProjectile = projectile;
                        break;
                    }
                }

                if(newProjectile != null)
                {
                    newProjectile.SetActive(true);
                    newProjectile.transform.SetPositionAndRotation(ProjectilePosition.transform.position, ProjectilePosition.transform.rotation);
                    timerStart = Time.time;
                }

            }
        }
    }
}
