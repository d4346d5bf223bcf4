using UnityEngine;

// This is the base class of the extra player behaviours (such as flying). BasicBehaviour keeps them
// in its list and runs the one that holds control.
public abstract class GenericBehaviour : MonoBehaviour
{
    protected Animator anim;                       // Reference to the Animator component.
    protected int behaviourCode;                   // The code that identifies this behaviour.
    protected BasicBehaviour behaviourManager;     // Reference to the basic behaviour manager.
    protected ThirdPersonOrbitCam camScript;       // Reference to the manager's camera script.
    protected Rigidbody rbody;                     // Reference to the Rigidbody component.

    void Awake()
    {
        behaviourManager = GetComponent<BasicBehaviour>();
        anim = GetComponent<Animator>();
        rbody = GetComponent<Rigidbody>();
        // Read from the manager's camera, so the order of the two Awakes does not matter.
        camScript = behaviourManager.playerCamera.GetComponent<ThirdPersonOrbitCam>();
        // Each behaviour type gets its own code.
        behaviourCode = this.GetType().GetHashCode();
    }

    // Runs in the manager's FixedUpdate while this behaviour holds control.
    public virtual void LocalFixedUpdate() { }

    // A behaviour may forbid sprinting while it is active.
    public virtual bool AllowSprint()
    {
        return true;
    }

    public int GetBehaviourCode()
    {
        return behaviourCode;
    }
}
