/*
 * Moves along its own up axis at MoveSpeed. It deactivates itself after LifeTime seconds, or on
 * hitting the player, whom it damages. Deactivating instead of destroying lets pooled copies be
 * reused, and OnEnable restarts the lifetime on each reuse.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int damageAmount = 1;
    public float MoveSpeed = 1f;
    public float LifeTime = 5f;
    public float EndTime;

    private void OnEnable()
    {
        EndTime = Time.time + LifeTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time >= EndTime)
        {
            gameObject.SetActive(false);
        }
        transform.position += transform.up * MoveSpeed * Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerVariables>().Damage(damageAmount);
            gameObject.SetActive(false);
        }
    }
}
