using UnityEngine;

public class MainCharMovement : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the game's "Vertical" axis; the name must match an Input Manager entry exactly,
        // including case, or GetAxis throws.
        anim.SetFloat("walk", Input.GetAxis("Vertical"));
    }
}
