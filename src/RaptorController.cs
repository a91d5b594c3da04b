/*
 * Drives a skating character that follows a separate Rigidbody roller. Update reads input, keeps
 * the body 0.85 units below the roller, turns it and tilts it to the ground, and sets drag, camera
 * lean, camera shake and animator flags. FixedUpdate accelerates the roller only while grounded
 * and not crouching. Holding space charges an ollie, and releasing it spends the charge as an
 * upward impulse.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.Rendering;

public class RaptorController : MonoBehaviour
{
    
    public Rigidbody roller;
    public float accelForce;
    public float turnSpeed;
    public bool isGrounded = false;
    public LayerMask ground;
    public float airDrag;
    public float groundDrag;
    public bool buildingOllie = false;
    float v_Input;
    float h_Input;
    public Animator animator;
    public bool isCrouching = false;

    public float ollieStrength;
    public float ollieForce;

    public CinemachineVirtualCamera cam;
    public VolumeProfile volume;

    
    void Start()
    {
        // Unparents the roller so moving this transform does not move it; this transform follows
        // the roller instead.
        roller.transform.parent = null;
    }

    void Update()
    {
        v_Input = Input.GetAxis("Vertical");
        h_Input = Input.GetAxis("Horizontal");

        buildingOllie = Input.GetKey("space");

        //Roller Follower
        transform.position = new Vector3(roller.transform.position.x, roller.transform.position.y - 0.85f, roller.transform.position.z);

        //turning
        float yRotation = h_Input * turnSpeed * Time.deltaTime;
        transform.Rotate(0f,yRotation,0f);
        

        //Ground Detection
        RaycastHit hit;
        // Casts 0.5 units down along the body's own up axis against the ground mask; hit supplies
        // the normal used below.
        isGrounded = Physics.Raycast(transform.position, -transform.up, out hit, 0.5f, ground);

        //Lock Angle To Surface Normal;
        Quaternion targetRotation = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
        // Using deltaTime as the slerp fraction turns only part of the way each frame, about 1/60
        // at 60 fps, which smooths the tilt.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);


        //Camera Lean
        cam.m_Lens.Dutch = h_Input * 10;

        //Control Drags
        roller.drag = isGrounded ? groundDrag : airDrag;

        //Control Noise
        cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = isGrounded ? 0f : 2.5f;

        //Animation Changing

        if (v_Input > 0f && !isCrouching)
        {
            animator.SetBool("isSkating", true);
        }
        else
        {
            animator.SetBool("isSkating", false);
        }

        if (h_Input > 0)
        {
            animator.SetBool("leaningLeft", false);
            animator.SetBool("leaningRight", true);
            print("left");
        }
        else if (h_Input < 0)
        {
            animator.SetBool("leaningLeft", true);
            animator.SetBool("leaningRight", false);
            print("right");
        }
        else
        {
            animator.SetBool("leaningLeft", false);
            animator.SetBool("leaningRight", false);
        }

        //Ollie
        if (Input.GetKeyDown("space"))
        {
            animator.SetBool("isCrouching", true);
            isCrouching = true;
        }

        if (Input.GetKeyUp("space"))
        {
            doOllie();
        }

        if(buildingOllie == true)
        {
            // The charge grows by elapsed seconds while space is held, so holding it for 0.5 s
            // gives an impulse of 0.5 × ollieForce.
            ollieStrength += Time.deltaTime;
        }

    }

    private void FixedUpdate()
    {

        // v_Input is captured in Update, and any nonzero value, negative included, pushes along
        // transform.forward.
        if (v_Input != 0 && isGrounded == true && isCrouching == false)
        {
            roller.AddForce(transform.forward * accelForce, ForceMode.Acceleration);
        }

    }

    void doOllie()
    {
        animator.SetBool("isCrouching", false);
        isCrouching = false;
        // Release always ends the crouch, but the impulse fires only when grounded; the charge
        // resets either way.
        if (isGrounded == true)
        {
            roller.AddForce(transform.up * ollieStrength * ollieForce, ForceMode.Impulse);
        }
        ollieStrength = 0;
    }

    public void increaseSpeed()
    {
        // Assigns a fixed value rather than adding to it, so repeated calls give the same
        // acceleration.
        accelForce = 120;
    }
}
