using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Toggles flight by swapping the ground controller, ground camera and colliders for the orbit
/// camera and force-driven movement.
/// </summary>
public class FlyBehaviour : GenericBehaviour
{
    public float flySpeed = 4f;                 // How fast does player fly

    public Button FlyBtn;
    
    private float sprintFactor = 2f;            
    public float flyMaxVerticalAngle = 60f;     // Sets the maximum vertical angle for the flying
    private int flyBool;                        // Animator fly parameter.
    private int groundedBool;                   // Animator trigger to check if player is grounded.

    public bool fly; // Verifies fly state.

    public bool canfly;


    private GameManager gm;

    public GameObject ClimbObjects;

    //disable main cam
    public GameObject ThirdPersonCamera;

    // Start is always called after any Awake functions.
    void Start()
    {
        // Set up animator parameter hashes for better performance.
        flyBool = Animator.StringToHash("Fly");
        groundedBool = Animator.StringToHash("Grounded");

        // Subscribe this behaviour into the behaviours manager.
        behaviourManager.SubscribeBehaviour(this);

        
        // Start throws unless the scene has an object named exactly "GameManager" carrying a
        // GameManager component.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is used to set modifiers sent by the keyboard.
    void Update()
    {
        // A toggle is accepted only while the animator reports OnGround and LandHigh is false.
        if (CrossPlatformInputManager.GetButtonDown("Fly") && !anim.GetBool("LandHigh") && anim.GetBool("OnGround"))
        {
            fly = !fly;
            // The button ignores taps until FlyWait restores raycastTarget 2 seconds later, which
            // prevents double toggles.
            FlyBtn.GetComponent<Image>().raycastTarget = false;

            // Every component below is set opposite to fly, while the orbit camera and gravity
            // follow it. Each must exist, or GetComponent returns null and the call throws.
            GetComponent<Invector.CharacterController.vTopDownController>().enabled = !fly;

            GetComponent<vFootStepFromTexture>().enabled = !fly;
            GetComponent<vMeleeManager>().enabled = !fly;

            ThirdPersonCamera.GetComponent<v3rdPersonCamera>().enabled = !fly;

            GetComponent<BoxCollider>().enabled = !fly;
            ClimbObjects.GetComponent<BoxCollider>().enabled = !fly;


            ThirdPersonCamera.GetComponent<ThirdPersonOrbitCam>().enabled = fly;
            rbody.useGravity = !fly;

            if (fly)
            {
                behaviourManager.RegisterBehaviour(this.behaviourCode);
            }
            else
            {
                // Removes the pitch and roll left from flight, where the body is tilted 90
                // degrees, so the character stands upright.
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);                
                camScript.ResetTargetOffsets();

                behaviourManager.UnregisterBehaviour(behaviourCode);
            }

            StartCoroutine(FlyWait());

        }


        // fly is forced off whenever this behaviour no longer holds control, so the animator never
        // shows flight without it.
        fly = fly && behaviourManager.IsCurrentBehaviour(this.behaviourCode);

        // Set flying or not parameter to the animator.
        anim.SetBool(flyBool, fly);
    }

    private IEnumerator FlyWait() 
    {
        // Waits in scaled time, so while timeScale is 0 the button stays disabled.
        yield return new WaitForSeconds(2);
        FlyBtn.GetComponent<Image>().raycastTarget = true;
    }

    // LocalFixedUpdate overrides the virtual function of the base class.
    public override void LocalFixedUpdate()
    {
        // Set proper vertical angle and height to better fly.
        camScript.SetMaxVerticalAngle(flyMaxVerticalAngle);
        camScript.SetYCamOffset(0f);

        FlyManagement(behaviourManager.GetH, behaviourManager.GetV);
    }

    // Handle the fly behaviour.
    void FlyManagement(float horizontal, float vertical)
    {

       Vector3 direction = Rotating(horizontal, vertical);
        if (fly)
        {
            // Acceleration mode ignores mass. With flySpeed 4 the force is 400 units/s², or 800
            // while sprinting.
            rbody.AddForce(direction * flySpeed * 100 * (behaviourManager.isSprinting() ? sprintFactor : 1), ForceMode.Acceleration);
        }

    }

    // Rotate the body towards the movement direction.
    Vector3 Rotating(float horizontal, float vertical)
    {
        Vector3 forward = behaviourManager.playerCamera.TransformDirection(Vector3.forward);

        forward = forward.normalized;
        // right is forward turned 90 degrees about y. For example, forward (0,0,1) gives right
        // (1,0,0). Its length equals the horizontal part of forward.
        Vector3 right = new Vector3(forward.z, 0, -forward.x);




        // The result is not normalized. A diagonal stick gives a magnitude up to about 1.41, which
        // scales the applied force.
        Vector3 targetDirection = forward * vertical + right * horizontal;




        // Lerp current direction to calculated target direction.
        if ((behaviourManager.IsMoving()) && (targetDirection != Vector3.zero))
        {
            Quaternion rot = Quaternion.LookRotation(targetDirection);
            

                if (fly)
                {
                    // Pitching 90 degrees lays the body along the direction of travel.
                    rot = rot * Quaternion.Euler(90,0,0);
                    
                }
                

            Quaternion targetRotation = Quaternion.Slerp(rbody.rotation, rot, behaviourManager.turnSmoothing * Time.deltaTime);

            rbody.MoveRotation(targetRotation);
            behaviourManager.SetLastDirection(targetDirection);
        }



        // Repositioning runs only when neither axis is beyond 0.9. At full deflection only the
        // Slerp above turns the body.
        if (!(Mathf.Abs(horizontal) > 0.9 || Mathf.Abs(vertical) > 0.9))
        {
            behaviourManager.Repositioning();
        }

        return targetDirection;
    }
}
