using System.Diagnostics;
using UnityEngine;
using UnityEngine.InputSystem;
using Debug = UnityEngine.Debug;

/// <summary>
/// Player movement: walking, jumping, a one-shot dash reset on landing, wall sticking prevention
/// and animation.
/// </summary>
public class Movement : MonoBehaviour
{
    public float moveSpeed = 1f;
    public float jumpForce = 1f;
    public float dashSpeed = 1f;
    public float raycastOffset = 0.5f;
    public bool dashUnlocked;
    private Animator animation;
    private bool dashing = false;
    private SpriteRenderer sprite;
    private float dashCounter;
    private bool flippedLeft = false;
    /// <summary>
    /// Used by the grab and wall rays too, so it should only change on real horizontal input.
    /// </summary>
    public bool lastMoveWasLeft = false;

    // For positional and direction vectors
    public Vector2 moveInputs;

    // For collision and rigidbody
    private BoxCollider2D collider;
    private Rigidbody2D rigidbody;
    /// <summary>
    /// True when a dash is available; while false, walking input no longer sets x velocity, so the
    /// dash momentum carries until landing.
    /// </summary>
    public bool dash;

    // For calculations with checking if on ground
    public enum JumpState
    {
        Grounded,
        Falling
    };
    public JumpState currentJumpState;

    // Start is called before the first frame update
    void Start()
    {
        collider = gameObject.GetComponent<BoxCollider2D>();
        rigidbody = gameObject.GetComponent<Rigidbody2D>();
        dash = true;
        animation = gameObject.GetComponent<Animator>();
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // dashCounter only drives the dash animation, about half a second; it does not limit the
        // dash velocity.
        if (dashCounter > 0)
        {
            dashCounter -= Time.deltaTime;
        }
        else {
            dashing = false;
        }

        ChangeAnim();
    }

    // Fixed update that uses forced physics, less frame based
    private void FixedUpdate()
    {
        // Horizontal control is taken away until CheckJump lands and sets dash true again.
        if(dash)
            rigidbody.velocity = new Vector2(moveInputs.x * moveSpeed, rigidbody.velocity.y); 
        // Ground check runs before the wall check so a landing is known first.
        CheckJump();
        if (currentJumpState == JumpState.Falling)
            WallOffset();
    }

    // Same as before, but you're able to set input keys like "A" "D"
    private void OnMovement(InputValue input)
    {
        moveInputs = input.Get<Vector2>();
        // Zero input keeps the last facing.
        if (moveInputs.x < 0) // Added this so the side raycasts know where the player is facing
            lastMoveWasLeft = true;
        else if (moveInputs.x > 0)
            lastMoveWasLeft = false;
    }

    private void OnJump(InputValue input)
    {
        // Jumping is blocked while holding a box.
        if (currentJumpState == JumpState.Grounded && !gameObject.GetComponent<MiscPlayerInput>().GetButtonDown())
        {
            rigidbody.velocity = new Vector2(rigidbody.velocity.x, jumpForce);
            currentJumpState = JumpState.Falling;
        }
    }

    // Checks if player is on the ground, had an issue with dash before this
    private void CheckJump()
    {
        // Checked whenever not rising, so walking off a ledge is noticed and a dash on the
        // ground is given back.
        if (rigidbody.velocity.y <= 0)
        {
            LayerMask mask = LayerMask.GetMask("Platforms");
            // Raycasts for the sides and the middle, sides added (raycastOffsets) as a fix for a bug where the player wasn't recognized as grounded on the edge of a platform
            Vector2 leftRaycast = transform.position; 
            leftRaycast.x = transform.position.x - raycastOffset;
            Vector2 rightRaycast = transform.position;
            rightRaycast.x = transform.position.x + raycastOffset;

            // Three downward rays 0.75 units long, at the centre and raycastOffset to each side;
            // any hit counts as ground.
            RaycastHit2D sideHitLeft = Physics2D.Raycast(leftRaycast, -transform.up, 0.75f, mask);
            RaycastHit2D sideHitRight = Physics2D.Raycast(rightRaycast, -transform.up, 0.75f, mask);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 0.75f, mask);

            Debug.DrawRay(rightRaycast, -transform.up, Color.red, 1);
            Debug.DrawRay(leftRaycast, -transform.up, Color.red, 1);

            if ((sideHitLeft.collider != null) || (sideHitRight.collider != null) || (hit.collider != null))
            {
                currentJumpState = JumpState.Grounded;
                dash = true;
            }
            else
                currentJumpState = JumpState.Falling;
        }
    }

    // Dash function, quite simple really, set inputs to have a burst of speed in the current x and y/input direction
    // When dashing it forces you to not be able to move left or right while midair after setting the velocity on the Rigidbody component
    // !Important to note that this function also doesn't work when you're currently grabbing an object
    private void OnDash(InputValue input)
    {
        // Needs the dash unlock, an unused dash since the last landing, and no held box.
        if (dashUnlocked && dash && !gameObject.GetComponent<MiscPlayerInput>().GetButtonDown())
        {
            Debug.Log(rigidbody.velocity);
            Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            dash = false;
            // Velocity is input times dashSpeed, so a dash with no stick input stops the player
            // dead.
            rigidbody.velocity = moveInputs * dashSpeed;
            Debug.Log(rigidbody.velocity);
            dashing = true;
            dashCounter = .5f;
        }    
    }

    // This function stops the player from using wall offsets that make them temporarily slide down a wall, when they could just move backwards from the wall and
    // reset their velocity
    private void WallOffset()
    {
        LayerMask mask = LayerMask.GetMask("Platforms");
        RaycastHit2D rightHit = Physics2D.Raycast(transform.position, transform.right, 0.5f, mask);
        RaycastHit2D leftHit = Physics2D.Raycast(transform.position, -transform.right, 0.5f, mask);
        // Zeroing x only while pushing toward an adjacent wall keeps the player from sticking to
        // it in the air.
        if (leftHit.collider && lastMoveWasLeft)
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
        else if (rightHit.collider && !lastMoveWasLeft)
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
    }

    // This checks player state and inputs to determine whether they're idle, jumping, walking, or dashing and plays the matching animation,
    // then flips the player sprite whenever they change direction
    private void ChangeAnim()
    {
        // Order sets priority: dash, then falling, then idle or walking; rising plays walk or
        // idle.
        if (dashing)
        {
            animation.Play("WizardDashEffect");
        }
        else if (rigidbody.velocity.y < 0)
        {
            animation.Play("WizardJump");
        }
        else if (rigidbody.velocity.x == 0)
        {
            animation.Play("WizardIdle");
        }
        else
        {
            animation.Play("WizardWalk");
        }

        // flippedLeft tracks the last flip so flipX is only written when facing changes.
        if (lastMoveWasLeft && !flippedLeft)
        {
            flippedLeft = !flippedLeft;
            sprite.flipX = true;

        }
        else if (!lastMoveWasLeft && flippedLeft)
        {
            flippedLeft = !flippedLeft;
            sprite.flipX = false;
        }
    }
}
