using UnityEngine;
using System.Collections.Generic;

// This script corresponds to the general behaviour of the ThirdPersonController prefab.
// It mainly stores general information as some basic functions to be used in the
// extra behaviours systems.
public class BasicBehaviour : MonoBehaviour
{
    public float turnSmoothing = 3f;            // Speed of turn response when player is to turn.
    public float sprintFOV = 100f;              // Camera FOV in sprinting state.
    public Transform playerCamera;              // Reference to the player camera, to know camera direction when defining player is to move.
    /// <summary>
    /// h and v are overwritten from the joystick every Update, so a value set from outside lasts at
    /// most until the next frame.
    /// </summary>
    public float h;
    public float v;
    public TouchController joystick;

    private int currentBehaviour;               // Current extra behaviour being used.
    private int defaultBehaviour;               // Default player behaviour, to be used when no other behaviours are acting.   
    private Vector3 lastDirection;              // Last direction the player was intended to move.
    private Animator anim;                      // Reference to the Animator component.
    public ThirdPersonOrbitCam camScript;      // Reference to the main camera script.
    private bool sprint;                        // Boolean to determine whether or not the player activated the sprint mode.
    private int hFloat;                         // Animator variable related to Horizontal Axis.
    private int vFloat;                         // Animator variable related to Vertical Axis.
    private List<GenericBehaviour> behaviours;  // Stores every extra behaviours attached to the player.

    private Rigidbody rbody;

    public FlyBehaviour FB;

    public ParticleSystem PS;

    // Getter for horizontal axis.
    public float GetH
    {
        get { return h; }
    }

    // Getter for vertical axis.
    public float GetV
    {
        get { return v; }
    }

    // Getter for sprint state.
    public virtual bool isSprinting()
    {
        // Sprint needs all three: the sprint flag, stick input past the 0.1 dead zone, and no
        // subscribed behaviour vetoing it.
        return sprint && IsMoving() && CanSprint();
    }

    // Default Awake routine.
    void Awake()
    {
        // The particle object starts hidden. Update shows it only while flying with horizontal
        // input.
        if (PS != null)
        {
            PS.gameObject.SetActive(false);
        }


        behaviours = new List<GenericBehaviour>();
        anim = GetComponent<Animator>();
        hFloat = Animator.StringToHash("H");
        vFloat = Animator.StringToHash("V");
        // playerCamera must be assigned in the inspector because Awake dereferences it. Any
        // camScript set in the inspector is replaced here.
        camScript = playerCamera.GetComponent<ThirdPersonOrbitCam>();
        rbody = GetComponent<Rigidbody>();
        // FB is replaced by the FlyBehaviour on this same object. Update and FixedUpdate
        // dereference it every frame, so that component must be present.
        FB = GetComponent<FlyBehaviour>();
    }

    // Update is used to set features regardless the active behaviour.
    void Update()
    {
        h = joystick.GetAxis("Horizontal");
        v = joystick.GetAxis("Vertical");

        if (FB.fly == true) 
        {
            // This is an exact zero test, unlike the 0.1 dead zone in IsMoving, so any tiny
            // horizontal input shows the particles.
            if (h != 0)
            {

                if (PS != null)
                {
                    PS.gameObject.SetActive(true);
                    PS.Play(true);
                }
            }
            else 
            {
                if (PS != null)
                {
                    PS.gameObject.SetActive(false);
                    PS.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                }
            }
        }
        else
        {
            if (PS != null)
            {
                PS.gameObject.SetActive(false);
            }
        }
        
        
        // Set proper values for animations
        anim.SetFloat(hFloat, h);
        anim.SetFloat(vFloat, v);
    }

    // FixedUpdate runs the active extra behaviour while flying.
    void FixedUpdate()
    {
       

        bool isAnyBehaviourActive = false;

        // Extra behaviours run only while flying. On the ground nothing in this method moves the
        // body.
        if (FB.fly)
        {
            // For each behaviour.
            foreach (GenericBehaviour behaviour in behaviours)
            {
                // Only the behaviour whose code matches currentBehaviour runs. The others stay
                // subscribed but idle.
                if (behaviour.isActiveAndEnabled && currentBehaviour == behaviour.GetBehaviourCode())
                {
                    isAnyBehaviourActive = true;
                    behaviour.LocalFixedUpdate();

                    
                }
               
            }

            // If no behaviour is active, make main character can spin around your own Y axis.
            if (!isAnyBehaviourActive)
            {
                // Fallback when fly is set but no behaviour holds control: gravity comes back on
                // and the body turns toward the last direction.
                rbody.useGravity = true;
                Repositioning();
            }
        }
    }

    // Put the new behaviour on top of behaviours list.
    public void SubscribeBehaviour(GenericBehaviour behaviour)
    {
        // There is no duplicate check. Subscribing twice makes the behaviour run twice per physics
        // step and be asked twice in CanSprint.
        behaviours.Add(behaviour);
    }

    // Set a default player behaviour.
    public void RegisterDefaultBehaviour(int behaviourCode)
    {
        defaultBehaviour = behaviourCode;
        currentBehaviour = behaviourCode;
    }

    // Allow control to one extra behaviour.
    public void RegisterBehaviour(int behaviourCode)
    {
        // This only takes control away from the default. A request made while another extra
        // behaviour is current is ignored, not queued.
        if (currentBehaviour == defaultBehaviour)
            currentBehaviour = behaviourCode;
    }

    // Exclude control to one extra behaviour.
    public void UnregisterBehaviour(int behaviourCode)
    {
        // Control is released only if the caller holds it. An unregister from any other behaviour
        // has no effect.
        if (currentBehaviour == behaviourCode)
            currentBehaviour = defaultBehaviour;
    }

    // Verify if a given behaviour is the one with control permission at the moment.
    public bool IsCurrentBehaviour(int behaviourCode)
    {
        return this.currentBehaviour == behaviourCode;
    }

    // Verify if player can sprint at this moment.
    public bool CanSprint()
    {
        // Any single behaviour returning false blocks sprint. An empty list allows it.
        foreach (GenericBehaviour behaviour in behaviours)
        {
            if (!behaviour.AllowSprint())
                return false;
        }
        return true;
    }

    public bool IsHorizontalMoving()
    {
        // Uses a 0.1 dead zone, so a stick at 0.05 counts as still.
        return Mathf.Abs(h) > 0.1;
    }

    // Verify if under any circumstances the player is moving horizontally or vertically.
    public bool IsMoving()
    {
        return Mathf.Abs(h) > 0.1 || Mathf.Abs(v) > 0.1;
    }

    // Save player last direction of movement.
    public void SetLastDirection(Vector3 direction)
    {
        lastDirection = direction;
    }

    // Put the last moving direction on the transform.forward position.
    public void Repositioning()
    {
        if (lastDirection != Vector3.zero)
        {
            // Flattening keeps the rotation to yaw only and also strips y from the stored
            // direction. For example, (0.6, 0.8, 0) becomes (0.6, 0, 0).
            lastDirection.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(lastDirection);
            // Interpolation factor is turnSmoothing times the step. At 3 and a 0.02 s fixed step
            // it is 0.06, so each step covers 6% of the remaining angle.
            Quaternion newRotation = Quaternion.Slerp(rbody.rotation, targetRotation, turnSmoothing * Time.deltaTime);
            rbody.MoveRotation(newRotation);
        }
    }
}
