using UnityEngine;

public class LegKick : MonoBehaviour {
	public GameObject PlayerFight; 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider obj) {
		if (obj.tag == "En" || obj.tag == "Police" || obj.tag == "Boss") {
			// Hits the enemy touched, whose child the hit volume is, while it is listed.
			if (PlayerFight.GetComponentInChildren<PlayerFight>().Enemies.Contains (obj.transform.parent.gameObject)) {
				PlayerFight.transform.LookAt (obj.transform);
				obj.transform.parent.GetComponent<Animator> ().SetTrigger ("HitHard");
				// Each kick removes 0.1 of the bar, so a full bar takes ten kicks.
				obj.transform.parent.GetComponent<EnemHealth> ().StartCoroutine (obj.transform.parent.GetComponent<EnemHealth> ().EnemyDamage (0.1f));
			}
		}
	}
}
