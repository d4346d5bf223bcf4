/*
 * Holds an enemy's health as the fill of an Image and handles its death. Hit scripts start
 * EnemyDamage to lower the fill. At zero it disables the hit colliders, plays the death animation,
 * drops the enemy from PlayerFight's Enemies list and marks the linked shooter script dead. Two
 * seconds later it reports the kill to the GameManager and raises its events by comparing the
 * shared defeat count with its thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class EnemHealth : MonoBehaviour {
	[SerializeField]
	public TriggerEvent ThisKilled;
	public TriggerEvent AllKilled;
	public TriggerEvent NoOfKilled;
	public int NoKill;
	int maxvalue = 100;
	public GameObject PlayerFighting;
	public GameObject[] PunchingWays;
	public Image EnemyHealthIm;
	Animator anim;
	bool canshow = true;
	bool CanDie =true;
	public GameObject DeathNotify;
	public GameObject GangsterCollider;
	public GameManager Gm;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		// Image clamps fillAmount to 1, so 100 simply means a full bar.
		EnemyHealthIm.fillAmount = maxvalue;
		Gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Callers start this with StartCoroutine, and hamount is a fraction of a full bar.
	/// </summary>
	public IEnumerator EnemyDamage (float hamount)
	{
		EnemyHealthIm.fillAmount -= hamount;
		// Clamping makes the bar hit exactly 0; CanDie stops repeat kills until EnemyDeathWait
		// sets it again.
		if (EnemyHealthIm.fillAmount == 0 && CanDie == true) {
			EnemyHealthIm.enabled = false;
			CanDie = false;
			DeathNotify.GetComponent<BoxCollider> ().enabled = false;
			this.gameObject.GetComponent<Animator> ().SetBool ("Death", true);
			foreach (GameObject way in PunchingWays) {
				way.GetComponent<BoxCollider> ().enabled = false;
			}
			// Removing the enemy from Enemies stops LegKick, which checks that list, from landing
			// further hits.
			PlayerFighting.GetComponent<PlayerFight> ().Enemies.Remove(this.gameObject);
			GangsterCollider.GetComponent<BoxCollider> ().enabled = false;

			// AlisLvl3Script is checked first and PoliceShooting second, so only the first active
			// one has NotDead cleared.
			if (DeathNotify.GetComponent<AlisLvl3Script> ().isActiveAndEnabled) {
				DeathNotify.GetComponent<AlisLvl3Script> ().NotDead = false;
			
			} else if (DeathNotify.GetComponent<PoliceShooting> ().isActiveAndEnabled) {
			
				DeathNotify.GetComponent<PoliceShooting> ().NotDead = false;
			
			}
			yield return new WaitForSeconds (2);
			Gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
			Gm.EnemyIncrement ();
			ThisKilled.Invoke ();
			if (this.gameObject.tag == "Human") {
				this.gameObject.AddComponent<Rigidbody> ();
				this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			}
			// Each fires on every kill once its count of kills is reached.
			if (Gm.LevelEnemies <= Gm.EnemyDefeated) {
				AllKilled.Invoke ();

			}
			if (NoKill <= Gm.EnemyDefeated) {

				NoOfKilled.Invoke ();
			}
			StartCoroutine (EnemyDeathWait ());
		}
	}
	IEnumerator EnemyDeathWait () { 
		yield return new WaitForSeconds (2);
		CanDie = true;
	}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
