/*
 * Moves a CharacterController from keyboard input, relative to the camera's heading, with sprint,
 * jump, gravity and crouch. Each frame, Move reads whether the body is grounded, updates crouch
 * height and sprint state, and builds a horizontal velocity from the camera's yaw. It then adds
 * the accumulated vertical velocity, moves the body, and reports the resulting speed through
 * OnVelocityChanged. RotateBody then turns the visual model smoothly toward the horizontal
 * direction of travel.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Speed multiplier: 2 while sprinting, 1 otherwise. It only changes while grounded, so the
    /// state at take-off lasts through the whole jump.
    /// </summary>
    private float sprintK = 1;
    public RotateCenterCamera directionForward;
    private Vector3 jumpVelocityVector = Vector3.zero;
    public float gravityValue = -9.81f;
    public float speedRotation = 5f;
    private RaycastHit hitStandUp;
    public float speedVH = 0;
    private bool sprint = false;
    Vector3 moveDirection = Vector3.zero;

    Vector3 forwardDirection;
    Vector3 rightDirection;
    Vector3 downDirect;
    Vector3 upDirect;

    [SerializeReference] private Camera playerCamera;
    private CharacterController playerBody;
    bool onTheGround;
    public float jumpHeight;
    public float gravityJumpVelocity;

    public UnityEvent<float> OnVelocityChanged = new UnityEvent<float>();

    private bool miniMode = false;
    public float standartHeight;
    private float miniHeight;
    Vector3 directionMove;

    public GameObject bodyVisual;

    void Start()
    {
        playerBody = GetComponent<CharacterController>();
        Debug.Log("Started Code");
        // Crouch height is half the standing height; for example, a standartHeight of 2 gives 1.
        miniHeight = 0.5f * standartHeight;
    }


    void Update()
    {
        Move();
        isStandUp();
        RotateBody();
        Debug.DrawRay(gameObject.transform.position, gameObject.transform.rotation * Vector3.forward * 50, Color.blue);
    }

    void Move()
    {
        onTheGround = playerBody.isGrounded;
        setScale();
        setSpeed();

        directionMove = playerCamera.transform.rotation.eulerAngles;
        // Zeroing pitch means looking up or down does not tilt walking; only the camera's yaw (and
        // any roll) remains.
        directionMove.x = 0;

        rightDirection = Quaternion.Euler(directionMove) * Vector3.right;
        forwardDirection = Quaternion.Euler(directionMove) * Vector3.forward;
        SetSprint(); 
        // Example: Vertical 1, speedVH 3 and sprinting give 1 * 3 * 2 = 6 units per second
        // forward.
        forwardDirection *= Input.GetAxis("Vertical")* speedVH * sprintK;
        rightDirection *= Input.GetAxis("Horizontal") * speedVH * sprintK;

        moveDirection = rightDirection + forwardDirection;

        SetJump();
        // Gravity is added after SetJump, so on the ground the vertical speed is reset to 0 and
        // then gets one frame of gravity, pushing the body slightly down.
        jumpVelocityVector.y += gravityValue * Time.deltaTime;
        playerBody.Move((moveDirection + jumpVelocityVector) * Time.deltaTime);
        // The reported speed includes vertical motion, so falling or jumping raises it too.
        OnVelocityChanged.Invoke(playerBody.velocity.magnitude);
    }

    Quaternion GetHorizontal()
    {
        return Quaternion.AngleAxis(directionMove.x, Vector3.up);
    }

    private void setSpeed()
    {
        // Sprint follows LeftShift press and release events, so it stays on while the key is held.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            sprint = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            sprint = false;
        }
    }

    private void RotateBody()
    {
        // LookRotation needs a non-zero direction, so the model keeps its facing while standing
        // still.
        if (moveDirection == Vector3.zero)
            return;

        // Moves a fraction speedRotation * deltaTime of the remaining turn each frame; for
        // example, 5 * 0.02 = 0.1.
        bodyVisual.transform.rotation = Quaternion.Lerp(bodyVisual.transform.rotation,
            Quaternion.LookRotation(moveDirection, Vector3.up), speedRotation * Time.deltaTime);
    }

    private void SetJump()
    {
        if (onTheGround && jumpVelocityVector.y < 0)
        {
            jumpVelocityVector.y = 0f;
        }

        if (onTheGround && Input.GetAxis("Jump") == 1)
        {
            // The square root is real only if the product is non-negative. Since gravityValue is
            // negative, exactly one of jumpHeight and gravityJumpVelocity must be negative; for
            // example, 1.5 * -2 * -9.81 = 29.43 gives about 5.42 upward.
            jumpVelocityVector.y += Mathf.Sqrt(jumpHeight * gravityJumpVelocity * gravityValue);
        }
    }

    private void SetSprint()
    {
        if (onTheGround && sprint)
        {
            sprintK = 2;
            return;
        }

        if (onTheGround && !sprint)
        {
            sprintK = 1;
        }
        
    }



    private void setScale()
    {
        // Holding Crouch shrinks the body. After release, it returns to standing height only when
        // isStandUp finds room overhead.
        if (Input.GetButton("Crouch"))
        {
            miniMode = true;
        }
        else if (isStandUp())
        {
            miniMode = false;
        }

        if (miniMode)
        {
            playerBody.height = miniHeight;
        }
        else
        {
            playerBody.height = standartHeight;
        }
    }

    private bool isStandUp()
    {

        // Casts a sphere the width of the controller upward from the body's position over half the
        // standing height; any hit means there is no room to stand.
        if (Physics.SphereCast(playerBody.transform.position, playerBody.radius, playerBody.transform.up,
            out hitStandUp, standartHeight / 2))
            return false;
        else
            return true;
    }
}
