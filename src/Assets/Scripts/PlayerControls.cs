/*
 * Drives a 2D platformer character. Update follows the player with the camera, reads input, sets
 * gravity for ground, air and wall states and fires jumps, then samples overlap circles for ground
 * and walls that the next frame uses. FixedUpdate applies the movement force and ground drag.
 * SpeedBoost raises maxSpeed and calls ResetMaxSpeed to restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControls : MonoBehaviour
{   
    //--------------------------------------------------------------------------------
    // Movement
    //--------------------------------------------------------------------------------

    public float speed;
    public float jumpForce;
    public float wallJumpForce;

    public float maxSpeed;
    public float dragSpeed;
    public float maxVertSpeed;

    /// <summary>
    /// Horizontal input of -1, 0 or 1; FixedUpdate applies ground drag only when it is 0.
    /// </summary>
    public float x;
    /// <summary>
    /// Input direction that FixedUpdate turns into a force scaled by speed.
    /// </summary>
    Vector2 velocity;
    Rigidbody2D rb;

    //--------------------------------------------------------------------------------
    // Ground
    //--------------------------------------------------------------------------------

    [Header("GroundCheck")]
    public Transform groundCheckPos;
    public LayerMask ground;
    public bool grounded;

    //--------------------------------------------------------------------------------
    // Wall
    //--------------------------------------------------------------------------------

    [Header("WallLogic")]
    public Transform wallCheckLeft;
    public Transform wallCheckRight;
    public bool onWallLeft;
    public bool onWallRight;

    /// <summary>
    /// Seconds left after a wall jump during which input toward that wall stays blocked; counted
    /// down at the start of Update.
    /// </summary>
    float justLeftWall;
    float justRightWall;
    public float wallJumpMoveDelay;

    //--------------------------------------------------------------------------------
    // Camera
    //--------------------------------------------------------------------------------

    [Header("CameraControls")]
    public Camera cam;
    public float camSpeed;

    //--------------------------------------------------------------------------------
    // Animation
    //--------------------------------------------------------------------------------

    [Header("Animations")]
    SpriteRenderer characterSprite;

    PhysicsMaterial2D frictionless;
    LevelController levelController;
    

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        cam = Camera.main;

        characterSprite = GetComponent<SpriteRenderer>();

        // Zero friction keeps the circle collider from gripping ground or walls, so slowing on the
        // ground comes from the drag force in FixedUpdate.
        frictionless = new PhysicsMaterial2D();
        frictionless.friction = 0;
        frictionless.bounciness = 0;
        GetComponent<CircleCollider2D>().sharedMaterial = frictionless;

        levelController = FindObjectOfType<LevelController>();

        // A missing key reads as 0, so any stored FOV under 30 is replaced by 45 before it is
        // applied.
        if (PlayerPrefs.GetFloat("FOV") < 30)
        {
            PlayerPrefs.SetFloat("FOV", 45);
        }

        cam.fieldOfView = PlayerPrefs.GetFloat("FOV");
    }

    // Update is called once per frame
    void Update()
    {
        if (justLeftWall > 0)
        {
            justLeftWall -= Time.deltaTime;
        }

        if (justRightWall > 0)
        {
            justRightWall -= Time.deltaTime;
        }

        CameraControls();

        // Order matters: WallLogic runs after Inputs, so its wall-slide gravity of 2 overrides the
        // airborne value of 8.
        Inputs();
        WallLogic();

        // Overlap circles of radius 0.3 on the ground layer; the next frame's Inputs and WallLogic
        // read these flags.
        grounded = Physics2D.OverlapCircle(groundCheckPos.position, 0.3f, ground);

        onWallLeft = Physics2D.OverlapCircle(wallCheckLeft.position, 0.3f, ground);

        onWallRight = Physics2D.OverlapCircle(wallCheckRight.position, 0.3f, ground); 
    }

    private void FixedUpdate()
    {
        rb.AddForce(velocity * speed, ForceMode2D.Force);

        // With no input on the ground, a force against horizontal speed slows the player: vx 5
        // with dragSpeed 2 pushes with -10. In any state, speeds under 0.2 snap to 0.
        if (x == 0 && Mathf.Abs(rb.velocity.x) > 0.2 && grounded)
        {
            rb.AddForce(transform.right * -rb.velocity.x * dragSpeed, ForceMode2D.Force);
        }
        else 
        {
            if (Mathf.Abs(rb.velocity.x) < 0.2)
            {
                rb.velocity = new Vector2(0, rb.velocity.y);
            }
        }
    }

    void CameraControls()
    {
        // Each frame the camera closes camSpeed times deltaTime of the gap, staying 10 units back
        // in z; camSpeed 5 at 60 fps closes about 8 percent per frame.
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(transform.position.x, transform.position.y, transform.position.z - 10), camSpeed * Time.deltaTime);
    }

    void Inputs()
    {
        //--------------------------------------------------------------------------------
        // Sprite Flip
        //--------------------------------------------------------------------------------
        if (x > 0)
        {
            // The flip uses last frame's x, because input is read below.
            characterSprite.flipX = false;
        }

        if (x < 0)
        {
            characterSprite.flipX = true;
        }


        x = Input.GetAxisRaw("Horizontal");

        //--------------------------------------------------------------------------------
        // WallMovement
        //--------------------------------------------------------------------------------

        if (onWallLeft || justLeftWall > 0)
        {
            // On or just after leaving a left wall, leftward input is dropped, so pushing back
            // toward the wall right after a wall jump has no effect.
            x = Mathf.Clamp(x, 0, 1);
        }
        else if (onWallRight || justRightWall > 0)
        {
            x = Mathf.Clamp(x, -1, 0);
        }

        velocity = transform.right * x;

        //--------------------------------------------------------------------------------
        // Speed Cap
        //--------------------------------------------------------------------------------
        if (Mathf.Abs(rb.velocity.x) > maxSpeed)
        {
            // Clamps only the horizontal part and keeps vertical speed.
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);
        }
        //--------------------------------------------------------------------------------
        // Y change
        //--------------------------------------------------------------------------------
        if (Mathf.Abs(rb.velocity.y) > maxVertSpeed)
        {
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y, -maxVertSpeed, maxVertSpeed));
        }
        if (grounded)
        {
            rb.gravityScale = 0.5f;
            // GetKey means holding Space jumps again on each landing; vertical speed is zeroed
            // first so every impulse gives the same height.
            if (Input.GetKey(KeyCode.Space))
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
            }
        }
        else
        {
            // Falling gravity of 8 against rising gravity of 4 makes descent faster than ascent.
            if (rb.velocity.y >= 0)
            {
                rb.gravityScale = 4;
            }
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 8;
            }
        }
    }

    void WallLogic()
    {
        if (onWallLeft)
        {
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 2;
            }

            // Air only; on the ground, Space is handled by the ground jump in Inputs.
            if (Input.GetKeyDown(KeyCode.Space) && !grounded)
            {
                justLeftWall = wallJumpMoveDelay;
                // The direction is not normalized, so the impulse is about 1.41 times
                // wallJumpForce, aimed up and away from the wall.
                Vector2 direction = transform.right + transform.up;
                rb.AddForce(direction * wallJumpForce, ForceMode2D.Impulse);
            }
        }

        if (onWallRight)
        {
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 2;
            }

            if (Input.GetKeyDown(KeyCode.Space) && !grounded)
            {
                justRightWall = wallJumpMoveDelay;
                Vector2 direction = transform.right * -1 + transform.up;
                rb.AddForce(direction * wallJumpForce, ForceMode2D.Impulse);
            }
        }
    }

    public void ResetMaxSpeed()
    {
        StartCoroutine(ResetSpeed());   
    }

    IEnumerator ResetSpeed()
    {
        yield return new WaitForSeconds(4);
        // After 4 seconds maxSpeed becomes 10, whatever its inspector value was.
        maxSpeed = 10;
    }
}
