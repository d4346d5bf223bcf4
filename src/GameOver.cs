using UnityEngine;

public class GameOver : MonoBehaviour {
	public GameManager gm;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider obj)
	{
		// Untagging both objects stops the same thief counting twice.
		if (obj.tag == "Thief") {
			gm.GameOverIncrement ();
			obj.tag = "Untagged";
			this.gameObject.tag = "Untagged";
		}
	}
}
