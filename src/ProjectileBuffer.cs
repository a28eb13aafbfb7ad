using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared projectile pool; all objects are made up front, so concurrent shots are capped at
/// projectileCount.
/// </summary>
public class ProjectileBuffer : MonoBehaviour
{
    public int projectileCount = 10;
    public List<GameObject> projectiles;
    public GameObject projectile;

    // Start is called before the first frame update
    void Start()
    {
        //Limit Number of Pojectiles
        for (int i = 0; i < projectileCount; i++)
        {
            GameObject newProjectile = Instantiate(projectile);
            newProjectile.transform.parent = null;
            newProjectile.SetActive(false);
            projectiles.Add(newProjectile);
        }
    }
}
