/*
 * Counts a level clock down each frame and shows it as mm:ss. When it reaches zero it raises
 * BombExplode, plays a sound and enables a trigger collider for five seconds. Any "Human" entering
 * in that time is hidden and counted as a game-over hit with the GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BombTimer : MonoBehaviour {
	[SerializeField]
	public TriggerEvent BombExplode;
	public Text timerText;
	public float Level_clockTime;
	public GameManager Gm;
	/// <summary>
	/// This is cleared once the clock hits zero, so the explosion runs only once.
	/// </summary>
	public bool allowTimer = true;
	bool canshow = true;

	// Use this for initialization
	void Start () {
		Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	public void LevelTimer()
	{
		if (Level_clockTime > 0) {
			// The last frame can leave the clock slightly negative, which the <= 0 test still
			// catches. A value such as -0.01 casts to 0 and shows "00:00".
			Level_clockTime -= Time.deltaTime;
		}
		// 125 seconds show as "02:05".
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
		timerText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");
	}
	void Update()
	{
		if (allowTimer) {
			LevelTimer ();
			if (Level_clockTime <= 0) {
				BombExplode.Invoke ();
				GetComponent<AudioSource> ().Play ();
				gameObject.GetComponent<BoxCollider> ().enabled = true;
				if (canshow) {
					
					canshow = false;
				
				}
				allowTimer = false;
				StartCoroutine (BombBoxOff ());
			}
		}
	}
	/// <summary>
	/// After five seconds the blast volume and the whole object are switched off, which also stops
	/// Update.
	/// </summary>
	IEnumerator BombBoxOff () {
		yield return new WaitForSeconds (5);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		gameObject.SetActive(false);
	}
	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag == "Human") {
			obj.gameObject.SetActive (false);
			Gm.GameOverIncrement();
		}
	}

	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
