/*
 * Tracks player health and the invulnerable time after a hit. Damage lowers health unless the
 * player is invulnerable. At zero or below the player respawns at the stored checkpoint with full
 * health; otherwise it gets iFramesDuration whole seconds of invulnerability, during which Update
 * blinks the sprite.
 */
using UnityEngine;

public class PlayerVariables : MonoBehaviour
{
    public int iFramesDuration = 3;
    private int currentIFrames;
    private float counter;
    public float iFrameFlashTime = 0.2f;
    private float currentIFrameFlash;
    /// <summary>
    /// Respawn moves the player to this object, so SetCheckPoint must be called before health can
    /// reach zero.
    /// </summary>
    private GameObject resetPoint;

    public int healthMax = 5;
    public int health;

    private SpriteRenderer sprite;
    private bool spriteVisible = true;

    // Start is called before the first frame update
    void Start()
    {
        health = healthMax;
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // counter adds up seconds; each full second lowers currentIFrames and pulls the flash
        // threshold back by 1 to match counter's wrap. With iFrameFlashTime 0.2, the sprite
        // toggles at counter 0.2, 0.4, 0.6, 0.8 and at the wrap, so five times a second.
        if(currentIFrames > 0)
        {
            counter += Time.deltaTime;
            if(counter >= 1)
            {
                Debug.Log(currentIFrames);
                counter--;
                currentIFrames--;
                currentIFrameFlash--;
            }
            if(counter >= currentIFrameFlash)
            {
                currentIFrameFlash += iFrameFlashTime;
                spriteVisible = !spriteVisible;
                sprite.enabled = spriteVisible;
            }
        }
        else if (!sprite.enabled)
        {
            // When invulnerability ends with the sprite hidden, it is shown again and the flash
            // threshold is cleared.
            spriteVisible = true;
            sprite.enabled = spriteVisible;
            currentIFrameFlash = 0;
        }
    }

    public void Damage(int damage)
    {
        if (currentIFrames <= 0) //I-frame check
        {
            health -= damage;
            if (health <= 0)
            {
                Respawn();
            }
            else
            {
                // A hit that causes a respawn does not start invulnerability.
                currentIFrames = iFramesDuration;
                currentIFrameFlash = iFrameFlashTime;
            }
        }
    }

    public void Respawn()
    {
        health = healthMax;
        transform.position = resetPoint.transform.position;
    }

    public void SetCheckPoint(GameObject checkpoint)
    {
        resetPoint = checkpoint;
    }
}
