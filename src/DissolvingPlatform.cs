/*
 * Makes a platform vanish disolveTime seconds after the player first touches it, then brings it
 * back reloadTime seconds later. The collision starts the countdown, and Update switches the
 * collider and sprite off and later on again.
 */
using UnityEngine;

public class DissolvingPlatform : MonoBehaviour
{
    public float disolveTime;
    public float reloadTime;
    float startTime;
    bool startDissolve;
    float reloadStartTime;
    BoxCollider2D boxCollider;
    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        boxCollider = gameObject.GetComponent<BoxCollider2D>();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (startDissolve)
        {
            if (Time.time >= startTime + disolveTime)
            {
                boxCollider.enabled = false;
                spriteRenderer.enabled = false;
                reloadStartTime = Time.time;
                startDissolve = false;
            }
        }

        // reloadStartTime starts at 0, so before any dissolve this only keeps the platform
        // enabled. Example: with disolveTime 1 and reloadTime 2, a touch at t=10 hides the
        // platform at 11 and shows it again at 13.
        if (Time.time >= reloadStartTime + reloadTime)
        {
            boxCollider.enabled = true;
            spriteRenderer.enabled = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Further touches during the countdown do not restart it.
            if (!startDissolve)
            {
                startDissolve = true;
                startTime = Time.time;
            }
        }

    }
}
