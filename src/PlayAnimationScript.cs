/*
 * Plays the configured state when the object is enabled, using its Animator or, without one, its
 * legacy Animation component. The public methods then drive the Animator: they set bool
 * parameters, switch child physics on or off, play an AudioSource, or set a bool after a delay.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationScript : MonoBehaviour {

	public Animator animator;
	public Animation animation;
	public GameObject BloodSplash;
	public string triggerAnimation;
	public string stateName;
	public bool isrigid;
	void OnEnable () {
		// The Animator wins; the Animation component is only fetched when no Animator exists.
		if (GetComponent<Animator> ()) {
			animator = GetComponent<Animator> ();
		} else if (GetComponent<Animation> ()) {
			animation = GetComponent<Animation> ();
		}
		if (animator) {
			animator.Play (stateName);
		} else if (animation) {
			animation.Play (stateName);
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void StartCheering(){
		GetComponent<Animator>().SetBool("Cheering", true);
		
	}

	public void CallIdle(){
		animator.SetBool ("idle", true);
		animator.SetBool ("Carried", false);

	} 

	/// <summary>
	/// With isrigid, act true makes colliders triggers and rigidbodies kinematic and enables the
	/// animator, while false hands the body to physics. Otherwise act is ignored.
	/// </summary>
	public void Fall(bool act){
		if (isrigid) {
			foreach(var col in transform.GetComponentsInChildren<Collider>()){
				col.isTrigger = act;
			}

			foreach(var rb in transform.GetComponentsInChildren<Rigidbody>()){
				rb.isKinematic = act;
			}
			animator.enabled = act;
		} else {
			animator.SetBool("Fall", true);
		}




	} 

	public void CAllAnimation(bool  anim ) {
		animator.SetBool(triggerAnimation, anim);
		
	}
	public void Destroy(){

		GetComponent<Animator>().SetBool("Destroy", true);
		GetComponent<AudioSource>().Play();
	}


	public void Smoking(){
		GetComponent<Animator>().SetBool("Smoking", true);
		
	}

	public void Stab_Death(float delay){
		// The string overload passes delay as the coroutine's single argument.
		StartCoroutine("deathcall",delay);
	}
	public IEnumerator deathcall(float delay){
		
		yield return new WaitForSeconds(delay);
		GetComponent<Animator>().SetBool("stab", true);
		
	}


}
