/*
 * Third-person character moved by a CharacterController. FixedUpdate builds the motion from the
 * Vertical and Horizontal axes, with forward at speed, backward at backSpeed and steering mirrored
 * when reversing. It then applies gravity and adds the displacement of the platform underfoot,
 * which GroundDeal tracks. Update handles jumping and the Q punch, which tweens toward the object
 * named "Hero 1". Punched plays a hit animation and uses AutoMove for a brief push back.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;

public class HeroPlayer : MonoBehaviour
{

    public Animator animator;

    public float speed = 6.0f;
    public float backSpeed = 1f;
    public float gravity = 20.0f;

    private Vector3 moveDirection = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
    }

    private float automoveSpeed = 5.0f;
    // Update is called once per frame

    public bool ishiter = true;

    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump")&& isGround)
        {
            // Sets an upward speed of 5, which gravity reduces by 20 per second in FixedUpdate.
            moveDirection.y = 5.0f;
            animator.SetTrigger("Jump");
            Debug.Log("Jump");
        }

        if (Input.GetKeyDown(KeyCode.Q) && ishiter)
        {
            animator.SetTrigger("Punch");

            // Both tweens run on the fixed step; the move stops 0.8 units short of the target
            // along the line from the target to the player.
            transform.DOLookAt(GameObject.Find("Hero 1").transform.position, 0.5F).SetUpdate(UpdateType.Fixed);
            transform.DOMove(GameObject.Find("Hero 1").transform.position + (transform.position - GameObject.Find("Hero 1").transform.position).normalized * 0.8f, 0.5F).SetUpdate(UpdateType.Fixed);
        }
        else
        {

        }

    }

    float nowSpeed = 0;
    public Vector3 groundSpeed = Vector3.zero;
    Vector3 oldGroundPositionSave = Vector3.zero;

    public Transform groundTransform = null;

    public enum PlayerState
    {
        stand,
        walk
    }
    public PlayerState state = PlayerState.stand;
    public float forwardVelocity;

    private bool autoMove = false;
    void FixedUpdate()
    {

        float v = CrossPlatformInputManager.GetAxis("Vertical");
        float h = CrossPlatformInputManager.GetAxis("Horizontal");

        if (v < 0)
        {
            // When reversing, steering is mirrored so turning behaves like a car backing up.
            h = -h;
        }

        // Horizontal motion is rebuilt every step; only the vertical speed carries over.
        moveDirection = new Vector3(0, moveDirection.y, 0);

        if (v > 0)
        {
            // E.g. v = 0.5 gives 3 forward with speed 6, and v = -0.5 gives -0.5 with backSpeed 1.
            nowSpeed = v * speed;
        }
        else
        {
            nowSpeed = v * backSpeed;
        }

        transform.Rotate(0f, h * 100 * Time.deltaTime, 0f);


        if (!autoMove)
        {
            moveDirection += transform.forward * nowSpeed;
        }
        else
        {
            // While autoMove is on, input speed is ignored; a negative automoveSpeed pushes the
            // player backward.
            moveDirection += transform.forward * automoveSpeed;
        }

        // On the ground, the vertical speed is capped at -1 so falling speed does not build up
        // while a small downward push stays.
        if (isGround && moveDirection.y <= -1)
        {
            moveDirection.y = -1;
        }

        GroundDeal();
        moveDirection.y -= gravity * Time.deltaTime;

        // groundSpeed is a per-step displacement, not a velocity, so it is added without
        // deltaTime.
        controller.Move(moveDirection * Time.deltaTime + groundSpeed);

        animator.SetFloat("Speed", nowSpeed);
        // HSpeed carries the vertical speed.
        animator.SetFloat("HSpeed", moveDirection.y);
    }

    private CharacterController controller;
    public Rigidbody rigibody;
    public Transform body;


    private bool isGround;


    private void GroundDeal()
    {
        if (controller.isGrounded)
        {
            // The ray for a platform is cast only on the step the player lands, not while
            // standing.
            if (!isGround)
            {
                Debug.Log("DetectGournd");

                animator.SetBool("IsGround", controller.isGrounded);

                RaycastHit hitInfo;
                // A 0.3 ray from the pivot; if it misses, no ground carries the player.
                groundTransform = null;
                if (Physics.Raycast(transform.position, -transform.up, out hitInfo, 0.3f))
                {
                    groundTransform = hitInfo.collider.transform;

                    oldGroundPositionSave = groundTransform.position;
                }
            }
            if (groundTransform)
            {

                // The platform's movement since the last step; e.g. a platform that moved 0.05
                // carries the player 0.05 too.
                groundSpeed = groundTransform.position - oldGroundPositionSave;

                oldGroundPositionSave = groundTransform.position;
            }
        }
        else
        {
            if (isGround)
            {
                animator.SetBool("IsGround", controller.isGrounded);
            }

            // Once airborne, the platform no longer carries the player.
            groundSpeed = Vector3.zero;
        }
        // Updated last so the next call can detect landing and take-off transitions.
        isGround = controller.isGrounded;
    }

    void Punch(string type)
    {
        MasterAudio.PlaySound("Punch");
    }

    void Punched(string type)
    {
        if (type == "Small")
        {
            animator.SetTrigger("Hited");
            // A small hit pushes the player back at 0.5 for 0.2 s; a big hit does the same for 1
            // s.
            AutoMove(-0.5f, 0.2f);
        }
        if (type == "Big")
        {
            animator.SetTrigger("360SpinDeath");
            AutoMove(-0.5f, 1f);
        }
        MasterAudio.PlaySound("Hurted_Man");
    }

    public void AutoMove(float tmoveSpeed, float tkeepTime = 0.1f)
    {


        autoMove = true;

        automoveSpeed = tmoveSpeed;

        // Cancelling the earlier timer makes a new hit restart the push duration.
        CancelInvoke("AutoMoveOver");
        Invoke("AutoMoveOver", tkeepTime);
    }

    private void AutoMoveOver()
    {
        autoMove = false;
    }

    private void ChangeState(PlayerState newState)
    {
    }
}
