using Mirror;
using UnityEngine;

public class FirstPersonController : NetworkBehaviour
{
    public Rigidbody rb;
    public float movementSpeed = 12f;
    public float jumpForce = 5f;
    public float jumpDuration = 0.2f;
    public LayerMask groundMask;
    public float groundCheckDistance = 0.1f;

    private PlayerInput _playerInput;
    /// <summary>
    /// This works as a latch. It is set on a jump, cleared only on a frame without jump input, and
    /// never counted down, so holding jump jumps once and jumpDuration must be above 0.
    /// </summary>
    private float _jumpTime;
    private bool _isGrounded;

    private void Start()
    {
        // Get the PlayerInput component.
        _playerInput = GetComponent<PlayerInput>();
        // Get the Rigidbody component.
        rb = GetComponent<Rigidbody>();
    }

    public override void OnStartAuthority()
    {
        // Enable the player actions.
        GetComponent<PlayerInput>().playerActions.Enable();
    }

    private void Update()
    {
        // Get the movement input.
        Vector2 moveInput = _playerInput.playerActions.Move.ReadValue<Vector2>();
        // Walk speed replaces the horizontal velocity each frame. The vertical part keeps its
        // value plus gravity × deltaTime, -9.81 × 0.02 ≈ -0.196.
        Vector3 forwardMovement = transform.forward * (moveInput.y * movementSpeed);
        Vector3 rightMovement = transform.right * (moveInput.x * movementSpeed);

        // Move the player.
        rb.velocity = forwardMovement + rightMovement + Vector3.up * rb.velocity.y + Physics.gravity * Time.deltaTime;

        // Rotate the player.
        Vector2 lookInput = _playerInput.playerActions.Look.ReadValue<Vector2>();
        // The turn is in degrees per frame and is not scaled by deltaTime.
        transform.Rotate(Vector3.up, lookInput.x);

        // Check if the player is grounded.
        _isGrounded =
            Physics.Raycast(transform.position, Vector3.down, groundCheckDistance, groundMask);

        // Check if the player is jumping.
        bool isJumping = _playerInput.playerActions.Jump.ReadValue<float>() > 0.1f;

        // If the player is grounded and jumping and jump time hasn't been reset...
        if (isJumping && _jumpTime <= 0 && _isGrounded)
        {
            // Apply upward force.
            rb.velocity = Vector3.up * jumpForce;
            // Reset jump time.
            _jumpTime = jumpDuration;
        }
        // else if player isn't jumping and jump time has been reset, then...
        else if (!isJumping && _jumpTime > 0)
        {
            // Reset jump time.
            _jumpTime = 0;
        }
    }
}
