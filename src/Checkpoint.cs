/*
 * When an object tagged Player enters this trigger, passes this game object to that player's
 * PlayerVariables.SetCheckPoint.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public bool dream = true;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
            collision.gameObject.GetComponent<PlayerVariables>().SetCheckPoint(this.gameObject);
    }
}
