/*
 * When a collider tagged playerTag hits this object, deals it Damage through its PlayerVariables.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public int Damage = 1;

    public string playerTag = "Player";

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == playerTag)
        {
            collision.gameObject.GetComponent<PlayerVariables>().Damage(Damage);
        }
    }
}
