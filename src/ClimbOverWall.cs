using UnityEngine;
using UnityEngine.UI;

public class ClimbOverWall : MonoBehaviour {
	public Button Climb;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Shows the climb button only while touching an object tagged Building.
	/// </summary>
	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.tag == "Building") {
			Climb.gameObject.SetActive (true);
		}
	}
	void OnTriggerExit (Collider obj)
	{
		if (obj.gameObject.tag == "Building") {
			Climb.gameObject.SetActive (false);
		}
	}
}
