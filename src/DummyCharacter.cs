using UnityEngine;

public class DummyCharacter : MonoBehaviour {
	public GameManager gm;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider other)
	{
		// Reaching the warehouse counts one mission, and the object is hidden so it counts once.
		if (other.tag == "Warehouse") {
			Debug.Log ("Finish");
			gm.MissionIncrement ();
			this.gameObject.SetActive (false);
		}
	}
}
