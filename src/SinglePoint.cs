/*
 * While the player is inside this object's trigger, slides the object along x toward the player's
 * x. Otherwise it slides back toward the x of its starting position. Only x ever changes, at
 * MoveSpeed units per second. If the object sits below its starting height while the player is
 * outside the trigger, the component removes itself and the object is no longer driven.
 */
using UnityEngine;

public class SinglePoint : MonoBehaviour
{
    public float MoveSpeed = 1f;
    public GameObject player;
    public Vector3 idlePoint;
    public bool withinDistance = false;

    public string playerTag = "Player";

    // Start is called before the first frame update
    void Start()
    {
        // The starting position is captured once, at Start.
        idlePoint = gameObject.transform.position;
        player = GameObject.FindGameObjectWithTag(playerTag);
        if (player == null)
            Debug.Log("Player was not found");
    }

    // Update is called once per frame
    void Update()
    {
        if (withinDistance && player != null)
        {
            // Example: with the player at x=5 and the object at x=2, the difference is 3, so the
            // object moves right by MoveSpeed * deltaTime. It can pass the target by one step and
            // turn back on the next frame.
            float diffrence = player.transform.position.x - gameObject.transform.position.x;

            if (diffrence < 0)
            {
                gameObject.transform.position += new Vector3(-1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
            else if (diffrence > 0)
            {
                gameObject.transform.position += new Vector3(1, 0, 0) * MoveSpeed * Time.deltaTime;
            }

        }
        else if (gameObject.transform.position.y < idlePoint.y)
        {
            Destroy(this); //Below the idle point it can never get back to it, so this behaviour is removed
        }
        else if (gameObject.transform.position != idlePoint)
        {
            float diffrence = idlePoint.x - gameObject.transform.position.x;

            if (diffrence < 0)
            {
                gameObject.transform.position += new Vector3(-1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
            else if (diffrence > 0)
            {
                gameObject.transform.position += new Vector3(1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == playerTag)
        {
            withinDistance = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == playerTag)
        {
            withinDistance = false;
        }
    }
}
