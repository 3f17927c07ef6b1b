using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/*
 * Instantiates the player object and controls the player actions and movement.
 * This player controller uses the controller input system.
 * Input logic is moved to the bottom.
 * 
 */

public class PlayerController : MonoBehaviour
{
    // Use to shape the acceleration curve of the movement
    private static float velPower = 1.2f;
    // Use for flash damage timing
    private float damageFlashTime = 0.25f;

    // Use for flash swap timing
    [Space(10)]
    [Header("Color Data")]
    private float swapFlashTime = 0.1f;

    // Use to see if the player is facing right
    private bool isFacingRight = true;

    // Use to save the rigidbody reference
    [HideInInspector]
    public Rigidbody2D rb;
    // Use to save the animator reference
    private Animator anim;
    // Use to store the play's material
    [HideInInspector]
    public Material playerShader;

    // Movement variables
    // Use for adding a speed of movement
    [Space(10)]
    [Header("Movement")]
    public float speed;
    // Use to control the speed that the player accelerates
    public float acceleration;
    // Use to control the speed that the player decelerates
    public float decceleration;
    // Use to read the player movement input on the horizontal axis
    private float horizontal;

    // Use to read the player movement input on the vertical axis
    private float vertical;

    // Use to get determine if the player is moving
    private bool isWalking;
    // Use to store the generated particle effect
    public ParticleSystem runParticle;
    // Use to reference the particles main controls
    [HideInInspector]
    public ParticleSystem.MainModule runMa;
    // Water Movement Variables
    [Space(10)]
    [SerializeField]
    // Use to determine swim speed
    private float swimSpeed;
    /// <summary>
    /// The attribute applies to swimAcceleration below it, across the blank line and comment.
    /// </summary>
    [SerializeField]

    // Use to determine swim acceleration
    private float swimAcceleration;
    [SerializeField]
    // Use to determine swim deceleration
    private float swimDecceleration;

    // Use to determine dash power when in water
    [SerializeField]
    private float swimDashPower;
    // Use to check to determine if the player is swimming
    private bool isSwimming;

    // Jumping Variables
    [Space(10)]
    [Header("Jump")]
    // Use to reference the largest transform for ground collision detection
    [SerializeField]
    private Transform groundCheck;
    // Use to determine what is considered ground(separate layers form resizable ground detection)
    [SerializeField]
    private LayerMask[] groundLayers;
    // Use to determine the jumping power of the player
    [SerializeField]
    private float jumpingPower;
    // Use to scale down vertical velocity
    [SerializeField]
    private float jumpCutPower;
    // Use to determine speed of defalling
    [SerializeField]
    private float fallGravity;
    // Use to determine the normal gravity power
    public float gravityPower;

    // Use to determine if the player is falling
    private bool isFalling;
    // Use to store the landing particle system
    public ParticleSystem landParticle;
    // Use to store the landing particle system controls
    [HideInInspector]
    public ParticleSystem.MainModule lanMa;

    // Dashing Variables
    [Space(10)]
    [Header("Dash")]
    // Use to define the dash power
    [SerializeField]
    private float dashPower;
    // Use to define the dash duration
    [SerializeField]
    private float dashDuration;
    // Use to define the dash cooldown
    [SerializeField]
    private float dashCooldown;
    // Use to time dashing durations
    private float dashTimer;
    // Use to determine if the player is dashing
    private bool dashing;

    // Combat Variables
    [Space(10)]
    [Header("Combat")]
    // Use to reference the attack box used for melee slashing
    [SerializeField]
    private GameObject attackBox;
    // Use to determine the size of the attack box- can be scaled in the future with power ups
    [SerializeField]
    private float attackSizeX;
    /// <summary>
    /// Height of the attack box; it works with attackSizeX both for OverlapBoxAll in Attack and for
    /// the red gizmo.
    /// </summary>
    [SerializeField]
    private float attackSizeY;
    // Use to to determine attack cooldown
    [SerializeField]
    private float attackCooldown;

    [SerializeField]
    // Use to determine what objects the player can damage, mask interaction can be added in here as well
    private LayerMask targetLayer;

    // Use to determine immunity time
    public float immunityTime;

    /// <summary>
    /// Counts down each physics step. Damage is only taken while it is below zero, and each hit
    /// resets it to immunityTime.
    /// </summary>
    [HideInInspector]
    // Use to track immunity frames
    public float Iframes;

    // Use to track attack timer
    private float attackTimer;
    // Use to store the damaged particle system
    public ParticleSystem damageParticle;
    // Use to store the damage particle system main controls
    [HideInInspector]
    public ParticleSystem.MainModule damMa;
    // Use to access the player's data container and its variables
    [Space(10)]
    [Header("Player Info")]
    public PlayerData playerData;
    // Counts current color state
    private int stateNum;
    //Use to get the end of the whip
    public Transform whipCastEnd;
    // Use to alter whip layer when whipping to pass through walls
    public LayerMask whipLayer;
    // Use to alter whip line rendered when whipping.
    public LineRenderer lineRenderer;
    // Use to get position of whip point.
    public Transform whipPoint;
    // Use to store joint of whip.
    public DistanceJoint2D whipJoint;

    // UI Variables
    [Space(10)]
    [Header("UI")]
    // Use to determine what is considered interactable
    [SerializeField]
    private LayerMask interactLayer;
    // Use to determine the size of the interactable hitbox
    [SerializeField]
    private float interactSize;
    // Use to get access to the arrow
    [SerializeField]
    private GameObject arrow;

    // Use to set up the variables before everything
    public void Start()
    {
        // Save the rigibody for later use
        rb = gameObject.GetComponent<Rigidbody2D>();
        // Save the animator for later use
        anim = gameObject.GetComponent<Animator>();
        // Save the player's material for later use
        playerShader = gameObject.GetComponent<SpriteRenderer>().material;
        // Save the referance for later use
        damMa = damageParticle.main;
        // These MainModule values are handles onto each particle system, so updateColor can change
        // start colours through them.
        lanMa = landParticle.main;
        runMa = runParticle.main;
        // The whip starts detached and hidden.
        whipJoint.enabled = false;
        lineRenderer.enabled = false;
        // colorStates must already hold an entry at index 0 here, or the list index throws.
        playerData.updateColor(this, 0);

    }

    // Use to toggle the current color
    public void SwitchStateRight(InputAction.CallbackContext context)
    {
        // Make sure the input is performed
        if (context.performed)
        {
            // Increase the state
            stateNum++;

            //Protect from going over bound
            if (stateNum == playerData.colorStates.Count)
            {
                // Wrap past the last state back to the first. With 5 states, 4 becomes 5 and then
                // 0.
                stateNum = 0;
            }

            // Flash the player
            StartCoroutine(Flash(swapFlashTime));

            // Set the player color to the new state
            playerData.updateColor(this, stateNum);
        }
    }

    // Use to toggle the current color
    public void SwitchStateLeft(InputAction.CallbackContext context)
    {
        // Make sure the input is performed
        if (context.performed)
        {
            // Decrease the state
            stateNum--;

            //Protect from going over bound
            if (stateNum < 0)
            {
                // Wrap below the first state to the last. With 5 states, -1 becomes 4.
                stateNum = playerData.colorStates.Count - 1;
            }

            // Flash the player
            StartCoroutine(Flash(swapFlashTime));

            // Change the player color to the new state
            playerData.updateColor(this, stateNum);
        }
    }

    // Use to read the primary ability
    public void UsePrimaryAbility(InputAction.CallbackContext context)
    {
        // Make sure the input is performed
        if (context.performed)
        {
            // Use the current state ability
            playerData.currentState.UsePrimaryAbility(this);
        }
    }

    // Use to read the secondary ability
    public void UseSecondaryAbility(InputAction.CallbackContext context)
    {
        // Make sure the input is performed
        if (context.performed)
        {
            // Use the current state ability
            playerData.currentState.UseSecondaryAbility(this);
        }

        // If the button is cancled so is the ability
        if (context.canceled)
        {
            // Runs on every release, even if the press was not acted on.
            playerData.currentState.StopSecondaryAbility(this);
        }
    }

    // Update the whip targeting point
    public void UpdateWhipPoint()
    {
        // Index 0 is the whip point end, and Update keeps index 1 on the player.
        lineRenderer.SetPosition(0, whipPoint.transform.position);
    }

    // Use to set the player position of the line renderer
    public void Update()
    {
        // Runs every frame even while the line is disabled, so the player end is current whenever
        // it is shown.
        lineRenderer.SetPosition(1, transform.position);
    }

    // Use to update the variables before the physics update
    void FixedUpdate()
    {
        // Reset the speed when grounded or swimming
        if (IsGrounded() || isSwimming)
        {
            // Any other speed value only lasts while airborne. Touching ground or water resets it
            // to 14 on every physics step.
            speed = 14;
        }
        // The current colour state runs its per-step logic before timers and movement.
        playerData.currentState.UpdateState();

        // Update the immunity frames
        Iframes -= Time.deltaTime;

        // Update the timers
        dashTimer -= Time.deltaTime;
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. These timers keep going
        // negative, and the cooldown checks test for below zero.
        attackTimer -= Time.deltaTime;

        // Update the ability cooldown
        playerData.primaryAbilityUI.UpdateCooldown(playerData.currentState.GetPrimaryTimer());

        // Make sure not dashing and not swimming
        if (!dashing && !isSwimming)
        {
            // Calculate the speed for the movement acceleration ***Newton's first law is achieved here (multiple forces acting on a body)
            float targetSpeed = horizontal * speed;
            // The force grows with the gap between the wanted and the current horizontal speed.
            float speedDif = targetSpeed - rb.velocity.x;

            // Use acceleration while there is input, and decceleration once the target is near
            // zero.
            float accelerationRate = (Mathf.Abs(targetSpeed) > 0.01f) ? acceleration : decceleration;
            // With a power above 1, large gaps push harder than in proportion. For example, a gap
            // of 10 at rate 2 gives 20^1.2, about 36.4, in the sign of the gap.
            float movement = Mathf.Pow(Mathf.Abs(speedDif) * accelerationRate, velPower) * Mathf.Sign(speedDif);
            
            // Apply the new movement
            rb.AddForce(movement * Vector2.right);

            // Use to apply better jump mechanics and gravity control
            if (rb.velocity.y < 0.5f)
            {
                // Gravity gets heavier from just before the apex (below 0.5) and on the way down.
                // With gravityPower 2 and fallGravity 1.5 the scale is 3.
                rb.gravityScale = gravityPower * fallGravity;
            }
            else
            {
                rb.gravityScale = gravityPower;
            }
                
            // Change the animation to fall if the player is falling fast
            if (rb.velocity.y < -22f && !isFalling && !IsGrounded())
            {
                // Fires only at high fall speed (below -22) and once per fall. isFalling also
                // gates the landing effect below.
                anim.SetBool("jump", false);
                anim.SetBool("fall", true);
                isFalling = true;
            }

            // Play the landing animation when falling
            if (IsGrounded() && isFalling)
            {
                // Play the particle effect
                landParticle.Play();

                // Play the landing audio
                gameObject.PlayAudio("slime_land");

                // Stop the falling animation
                anim.SetBool("splat", true);
                // Clearing isFalling makes the landing effect play once per fall.
                anim.SetBool("fall", false);
                isFalling = false;
            }
            else
            {
                // splat is only true on the landing step, so it acts as a one-step pulse.
                anim.SetBool("splat", false);
            }

            // Turn off jump if the animation is done and grounded
            if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && IsGrounded())
            {
                // normalizedTime above 1 means the current clip on layer 0 has played through at
                // least once.
                anim.SetBool("jump", false);
            }

            // Trigger the breath function, increases oxygen by that time
            playerData.Breath();

            // Running effects
            // Display if the player is running
            if (Mathf.Abs(horizontal) >= 0.3 && IsGrounded())
            {
                // Play the run animation
                if (!runParticle.isPlaying)
                {
                    runParticle.Play();
                }
            }
            else
            {
                // Stop playing the animation    
                runParticle.Stop();
            }

            // Check if the character is running and go into start run first then idle run
            if (Mathf.Abs(horizontal) >= 0.3 && !isWalking)
            {
                // Play the walk animation
                anim.SetBool("walk", true);
                // walk and slow are set opposite each other. isWalking makes this run once each
                // time movement starts.
                anim.SetBool("slow", false);
                isWalking = true;
            }

            // Transition from run to idle
            if (isWalking && Mathf.Abs(horizontal) <= 0.3 && isWalking)
            {
                // Disable the run play idle
                isWalking = false;

                // Short time a to play the end of run animation
                anim.SetBool("slow", true);
                anim.SetBool("walk", false);
            }
        }
        //Swim movement
        else if (isSwimming)
        {
            // Change gravity
            rb.gravityScale = 0.1f;

            // Calculate the speed for the movement acceleration on x-axis
            float targetSpeed = horizontal * swimSpeed;
            // Same force shaping as on land, but on both axes with the swim values, and with
            // gravity at 0.1.
            float speedDif = targetSpeed - rb.velocity.x;

            float accelerationRate = (Mathf.Abs(targetSpeed) > 0.01f) ? swimAcceleration : swimDecceleration;
            float movement = Mathf.Pow(Mathf.Abs(speedDif) * accelerationRate, velPower) * Mathf.Sign(speedDif);

            // Apply the new movement
            rb.AddForce(movement * Vector2.right);

            // Calculate the speed for the movement acceleration on y-axis
            float targetSpeedY = vertical * swimSpeed;
            // Vertical input steers up and down only while swimming.
            float speedDifY = targetSpeedY - rb.velocity.y;

            float accelerationRateY = (Mathf.Abs(targetSpeedY) > 0.01f) ? swimAcceleration : swimDecceleration;
            float movementY = Mathf.Pow(Mathf.Abs(speedDifY) * accelerationRateY, velPower) * Mathf.Sign(speedDifY);

            // Apply the new movement
            rb.AddForce(movementY * Vector2.up);

            // Trigger the water check
            playerData.Drown(this);
        }

        // Update the direction
        Flip();

    }
    // Use for reading keyboard movement
    public void Move(InputAction.CallbackContext context)
    {
        // Update the movement to the current input
        vertical = context.ReadValue<Vector2>().y;
        // Both axes come from one Vector2 read. vertical is only used in water and in the dash
        // checks.
        horizontal = context.ReadValue<Vector2>().x;
    }

    // Use to flip the sprite depending on the direction
    void Flip()
    {
        // Make sure the attack animation doesn't happend as we flip
        if (attackTimer < attackCooldown / 2)
        {
            // Check to see if we face left or right
            if (isFacingRight && horizontal < 0f)
            {
                // Turning waits until attackTimer drops under half of attackCooldown, so a slash
                // keeps its direction for the first half. Facing is set by the sign of the x
                // scale, and the sizes are fixed at 0.2 for the player and 2 for the arrow.
                isFacingRight = false;
                transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
                arrow.transform.localScale = new Vector3(-2f, 2f, 2f);
            }
            // Zero horizontal input keeps the current facing.
            if (!isFacingRight && horizontal > 0f)
            {
                isFacingRight = true;
                transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                arrow.transform.localScale = new Vector3(2f, 2f, 2f);
            }
        }
        
    }

    // Use to add an up velocity when jumping
    public void Jump(InputAction.CallbackContext context)
    {
        // Make sure the player can jump
        if (!isSwimming && Time.timeScale != 0)
        {
            // A jump only starts from the ground on press. The release branch below runs whether
            // grounded or not.
            if (context.performed && IsGrounded())
            {
                // Play the jump audio
                gameObject.PlayAudio("jump");

                // Rest velocity for more consisten jumps
                rb.velocity = new Vector2(rb.velocity.x, 0);

                // Apply the jump force
                rb.AddForce(Vector2.up * jumpingPower, ForceMode2D.Impulse);

                // Play the jump animation
                anim.SetBool("jump", true);
            }

            // Reduce the upward velocity when the player releases the jump button
            if (context.canceled && rb.velocity.y > 0)
            {
                // Decrease the vertical velocity over time instead of instantly
                rb.AddForce((1f - jumpCutPower) * rb.velocity.y * Vector2.down, ForceMode2D.Impulse);
            }
        }
    }

    // Use for ground check functionality with configurable layers
    private bool IsGrounded()
    {
        // Check the overlap between the checking transform and objects in our layer
        return Physics2D.OverlapCircle(groundCheck.position, 0.5f, groundLayers[0]) || Physics2D.OverlapCircle(groundCheck.position, 0.5f, groundLayers[1]);
    }

    // Use to check for dash input
    public void Dash(InputAction.CallbackContext context)
    {
        // Make sure the input has been peformed
        if(context.performed)
        {
            // Make sure cooldown is over
            if (dashTimer < 0)
            {
                // Start the dash
                if (0.5 < Mathf.Abs(horizontal) || isSwimming && 0.5 < Mathf.Abs(vertical))
                {
                    // Needs horizontal input above 0.5, or, in water, vertical input above 0.5. &&
                    // binds tighter than ||.
                    StartCoroutine(Dash());
                }
            }
        }
    }

    // Auto dash coroutine out of water with dash or vertical input
    public IEnumerator WaterDash()
    {
        // Start the timers
        dashing = true;

        // Apply the gravity
        rb.gravityScale = 3;
        // Velocity is zeroed, then a fixed impulse of 30 per unit of horizontal input and 25 per
        // unit of vertical is applied. dashTimer is left as it is.
        rb.velocity = new Vector2(0f, 0f);
        rb.AddForce(new Vector2(horizontal * 30, vertical * 25), ForceMode2D.Impulse);

        // Dashing time
        yield return new WaitForSeconds(0.3f);

        // Reset the normal attributes
        dashing = false;
    }

    // Counter to coroutine
    public IEnumerator Dash()
    {
        // On land the dash is a flat horizontal burst with velocity zeroed and gravity removed. In
        // water the current velocity is kept and the impulse follows both axes.
        if(!isSwimming)
        {
            // Turn off the player collision with the continuable environment
            Physics2D.IgnoreLayerCollision(7, 13, true);

            // Set the animator
            anim.SetBool("dash", true);

            // Play the dash audio
            gameObject.PlayAudio("dash");

            // Start the timers
            dashTimer = dashCooldown;
            // While dashing is true, FixedUpdate skips normal movement and gravity changes.
            dashing = true;

            // Apply the gravity
            rb.gravityScale = 0;
            // The impulse scales with horizontal input, so a half-pushed stick gives a weaker
            // dash.
            rb.velocity = new Vector2(0f, 0f);
            rb.AddForce(new Vector2(horizontal * 1, 0) * dashPower, ForceMode2D.Impulse);

            // Dashing time
            yield return new WaitForSeconds(dashDuration);

            // Reset the normal attributes
            dashing = false;
            // Layer collision stays off for another 0.2 s after dashing is cleared.
            yield return new WaitForSeconds(0.2f);

            // Toggle off the no colliding state
            Physics2D.IgnoreLayerCollision(7, 13, false);

            // Close the animation
            anim.SetBool("dash", false);
        }
        else
        {
            // Start the timers
            dashTimer = dashCooldown;
            dashing = true;

            // Toggle on the no colliding state
            Physics2D.IgnoreLayerCollision(7, 13, true);

            // Apply the gravity
            rb.gravityScale = 0;
            // Velocity is not reset here, so the impulse adds to the current swim motion.
            rb.AddForce(new Vector2(horizontal * 1, vertical * 1) * swimDashPower, ForceMode2D.Impulse);

            // Dashing time
            yield return new WaitForSeconds(dashDuration);

            // Toggle off the no colliding state
            Physics2D.IgnoreLayerCollision(7, 13, false);

            // Reset the normal attributes
            dashing = false;

        }

    }

    // Use to add slashing attack
    public void Attack(InputAction.CallbackContext context)
    {
        // Make sure the input is performed
        if (context.performed)
        {
            // Make sure the cooldown is over and we're not dashing
            if(attackTimer <= 0 && !dashing && enabled)
            {
                // Play the attack coroutine
                StartCoroutine(Slash());

                // Reset the attack cooldown
                attackTimer = attackCooldown;

                // Collect all the overlapping colliders for the attack
                Collider2D[] hitEnemies;

                // The box is axis aligned (angle 0) and centred on attackBox, matching the red
                // gizmo.
                hitEnemies = Physics2D.OverlapBoxAll(attackBox.transform.position, new Vector2(attackSizeX, attackSizeY), 0f, targetLayer);

                // Damage each of the overlapped colliders
                foreach (Collider2D enemyCollider in hitEnemies)
                {
                    // Apply the damage to the hit object (can be made more general later)
                    if (enemyCollider.CompareTag("Enemy"))
                    {
                        // Calls the player data and get the dmage from the active state
                        enemyCollider.GetComponent<Enemy>().Damage(1f * playerData.currentState.GetDamage());
                    }
                    // A tagged collider must carry the matching component on the same object.
                    // GetComponent returning null would throw when the method is called.
                    if (enemyCollider.CompareTag("Switch"))
                    {
                        enemyCollider.GetComponent<Interactable>().Activate();
                    }
                }
            }
        }
    }

    // Use to handle the slashing coroutine and animation
    public IEnumerator Slash()
    {
        // Play the animation
        attackBox.GetComponent<Animator>().SetBool("attack", true);

        // Play the attack audio
        gameObject.PlayAudio("swipe");

        // Allow the animation to play
        yield return new WaitForSeconds(0.1f);

        // Turn off the animator
        attackBox.GetComponent<Animator>().SetBool("attack", false);
    }

    // Use to damage the player and flash the player
    public IEnumerator TakeDamage(float amount)
    {
        // Update the health
        playerData.UpdateHealth(amount);
        // Play the damage audio for the player
        gameObject.PlayAudio("damage");

        // Flash the player
        StartCoroutine(Flash(damageFlashTime));

        // Start the damage particle animation
        damageParticle.Play();

        // Add force in an upward direction in response to the damage('knock back')
        rb.AddForce(Vector2.up * 8, ForceMode2D.Impulse);
        // Time slows to half for 0.8 real seconds, since the realtime wait ignores timeScale. The
        // Flash(0.25) started above waits in scaled time, so it lasts about 0.5 real seconds. The
        // death check only runs after this pause.
        Time.timeScale = 0.5f;
        yield return new WaitForSecondsRealtime(0.8f);
        Time.timeScale = 1f;
        // Check for the player's death
        if (playerData.currHealth <= 0)
        {
            // Player death condition - unactive to stop gravity world
            GameOver();
        }
    }

    // Use to turn the player white
    public IEnumerator Flash(float duration)
    {
        // Sends the value to the shader component
        playerShader.SetFloat("FlashTime", 1f);

        // Wait for duration
        yield return new WaitForSeconds(duration);

        // Remove white from player
        playerShader.SetFloat("FlashTime", 0f);
    }

    // Use to transport to game over screen
    public void GameOver()
    {
        // Player death condition - unactive to stop rigidbody world
        gameObject.SetActive(false);
    }

    // Use to handle interact input
    public void Interact(InputAction.CallbackContext context)
    {
        // Make sure it is not pausing
        if (context.performed && Time.timeScale != 0 && enabled && IsGrounded())
        {
            // Get the first interactable
            Collider2D interact = Physics2D.OverlapCircle(gameObject.transform.position, interactSize, interactLayer);

            // Activate it
            if (interact != null)
            {
                // Turn off arrow
                arrow.SetActive(false);
                // Activates whichever collider OverlapCircle returned. The arrow is hidden first.
                interact.GetComponent<Interactable>().Activate();

            }
        }
    }

    // Use to help collissions
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // A single flag, not a count. Leaving any Water trigger clears it.
        if(collision.CompareTag("Water"))
        {
            isSwimming = true;
        }
        // Use to take care of the enemy collision outside of the dashing timer
        if (dashing && collision.CompareTag("Enemy"))
        {
            // Each enemy hit during a dash takes 0.2 s off the dash cooldown, and several hits
            // stack.
            dashTimer -= 0.2f;
            // GetComponentInParent searches this object and its parents, unlike Attack, which uses
            // GetComponent.
            collision.GetComponentInParent<Enemy>().Damage(1f * playerData.currentState.GetDamage());

        }

        if (dashing && collision.CompareTag("Switch"))
        {
            collision.GetComponentInParent<Interactable>().Activate();
        }

        if(collision.CompareTag("Interactable"))
        {
            arrow.SetActive(true);
        }

    }

    // Use to trigger events when exiting triggers
    public void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving water while dashTimer is still above dashCooldown - dashDuration launches
        // WaterDash. For example, with cooldown 1 and duration 0.2 that means a timer above 0.8.
        if (collision.CompareTag("Water"))
        {
            isSwimming = false;
            if (dashTimer > dashCooldown - dashDuration)
            {
                StartCoroutine(WaterDash());
            }
        }
        if (collision.CompareTag("Interactable"))
        {
            arrow.SetActive(false);
        }
    }

    // Use to catch player phasing through enemies
    public void OnTriggerStay2D(Collider2D collision)
    {
        // Use to take care of the overlap enemy collision when not dashing
        if (dashTimer < -0.1f && collision.CompareTag("Enemy") && Iframes < 0)
        {
            // The enemy pushes against the player
            rb.AddForce(new Vector2(transform.position.x - collision.transform.position.x, 0) * 30, ForceMode2D.Impulse);
            // Flash and damage the player
            StartCoroutine(TakeDamage(1f));
            // Endow the immunity frames
            Iframes = immunityTime;
        }

        // Use to take care of hazard overlap
        if(collision.CompareTag("Hazard") && Iframes < 0)
        {
            // Flash and damage
            StartCoroutine(TakeDamage(1f));
            // Each source resets Iframes, so a later source in the same call fails its Iframes < 0
            // test.
            Iframes = immunityTime;
        }

        // Use to take care of poison overlap
        if (collision.CompareTag("Poison") && Iframes < 0 && playerData.currentState.GetColor() != Color.magenta)
        {
            // Flash and damage
            StartCoroutine(TakeDamage(1f));
            // Poison does nothing while the state colour equals Color.magenta.
            Iframes = immunityTime;
        }
    }

    // Use to reference the moved platformn and move with it
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // The player is reparented under the platform collider's parent and turns off
        // interpolation while carried.
        if(collision.collider.CompareTag("Moving Platform"))
        {
            // Interpolation from physics
            rb.interpolation = RigidbodyInterpolation2D.None;
            transform.SetParent(collision.transform.parent);
        }
    }

    // Use to detach from moved platform
    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Moving Platform"))
        {
            // Interpolation from physics
            rb.interpolation = RigidbodyInterpolation2D.Interpolate;
            // SetParent(null) puts the player at the scene root, whatever its parent was before.
            transform.SetParent(null);
        }
    }

    // Use to see the current elements ranges
    private void OnDrawGizmosSelected()
    {
        // Draws spherical bounds in red
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(attackBox.transform.position, new Vector3(attackSizeX, attackSizeY, 1));
        // Draws interact bounds in blue
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(gameObject.transform.position, interactSize);
        Gizmos.color = Color.green;
        // whipCastEnd must be assigned for the gizmo to draw when selected.
        Gizmos.DrawLine(transform.position, whipCastEnd.position);

    }
}
