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
			// Always hits the first listed enemy, not necessarily the one touched.
			if (PlayerFight.GetComponentInChildren<PlayerFight>().Enemies.Count > 0) {
				PlayerFight.transform.LookAt (obj.transform);
				PlayerFight.GetComponent<PlayerFight> ().Enemies [0].GetComponent<Animator> ().SetTrigger ("HitHard");
				// Each kick removes 0.1 of the bar, so a full bar takes ten kicks.
				PlayerFight.GetComponent<PlayerFight> ().Enemies [0].GetComponent<EnemHealth> ().StartCoroutine (PlayerFight.GetComponent<PlayerFight> ().Enemies [0].GetComponent<EnemHealth> ().EnemyDamage (0.1f));
			}
		}
	}
}
