using System.Diagnostics;
using UnityEngine;
using UnityEngine.InputSystem;
using Debug = UnityEngine.Debug;

/// <summary>
/// Handles grabbing boxes and opening the pause menu for the player.
/// </summary>
public class MiscPlayerInput : MonoBehaviour
{
    private GameObject box;
    /// <summary>
    /// Set on every grab press: true to grab unless a box is held, false to let it go.
    /// </summary>
    private bool buttonDown = false;
    /// <summary>
    /// Stays true only after a Grabbable was actually grabbed; jumping and dashing check it through
    /// GetButtonDown.
    /// </summary>
    private bool grabbed = false; // Used for getter
    private Rigidbody2D rigidbody;
    private Vector3 offset;
    public float minOffset = 0.75f; // Clamps the x offset
    private Movement movement;
    private PauseMenu pauseMenu;



    // Start is called before the first frame update
    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        movement = GetComponent<Movement>();
        // Finds the pause menu by the uiCanvas tag; without it, pausing has nothing to open.
        GameObject canvas = GameObject.FindGameObjectWithTag("uiCanvas");
        if (canvas != null)
            pauseMenu = canvas.GetComponent<PauseMenu>();

        if(pauseMenu == null)
        {
            Debug.Log("Pause Menu Not Found by " + gameObject.name);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        // Updates grabbed box every frame if one is being held, so it moves with the dude around
        if (box != null && box.transform.parent != null) 
        {

            // Only a box still parented to this player is moved, so a released box is left where
            // it is.
            if(box.transform.parent.gameObject == gameObject)
            {
                // The box is pinned to a fixed offset each physics step instead of following the
                // player through its own physics.
                box.transform.position = transform.position + offset;  
            }
                
        }
    }

    void OnGrab(InputValue input)
    {
        // buttonDown represents whether you're grabbing an object or not
        buttonDown = !grabbed;
        if (buttonDown) // When grab button is pressed, grabs object
        {

            RaycastHit2D hit;
            // Only the Platforms layer is hit, so grabbable boxes must be on that layer.
            LayerMask mask = LayerMask.GetMask("Platforms");
            if (movement.lastMoveWasLeft)// Change grabbing direction depending on where the player is facing
                hit = Physics2D.Raycast(transform.position, -transform.right, 1f, mask); // had to set the mask onto platforms because idk, local movement + normal frame of reference don't cooperate IRL without a mask, works in editor tho
            else
                hit = Physics2D.Raycast(transform.position, transform.right, 1f, mask);

            // The debug ray always points right, even when the grab ray goes left.
            Debug.DrawRay(transform.position, transform.right, Color.red, 1); 
            if (hit.collider != null)
            {
                // box is kept even when it has no Grabbable, so the release branch checks for one
                // again.
                box = hit.collider.gameObject; // Grabs the object if it can
                if (box.GetComponent<Grabbable>() != null)
                {
                    offset = box.transform.position - transform.position; // creates the offset so when you grab a 360 the object doesn't look like it teleports
                    // With minOffset 0.75, a box found 0.4 to the left is moved to an x offset of
                    // -0.75 so it sits just beside the player.
                    if (movement.lastMoveWasLeft && offset.x > -minOffset) offset.x = -minOffset; // clamps offsets so there's not too large of a difference
                    else if (!movement.lastMoveWasLeft && offset.x < minOffset) offset.x = minOffset;
                    box.GetComponent<Grabbable>().Grabbed(gameObject); // lets the 360 know it's grabbed and who it's being grabbed by
                    grabbed = true; // sets variables for the getter
                }
            }
        }
        else // For when button is pressed again (to release grab), lets 360 know it's being released
        {
            if(box != null && box.GetComponent<Grabbable>() != null)
                box.GetComponent<Grabbable>().UnGrabbed();
            grabbed = false;
        }

    }

    void OnPause(InputValue input)
    {
        pauseMenu.OpenPauseScreen();
    }

    public bool GetButtonDown()
    {
        return grabbed;
    }
}
