/*
 * Tallies level progress (enemies defeated, missions done, boxes delivered, game-over hits) and
 * checks for a win or loss after each increment. One second after a win or loss it shows the
 * matching UI and an interstitial ad, then freezes time three seconds later. A win also unlocks
 * the next level in PlayerPrefs when the level just played is the newest one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameManager : MonoBehaviour {
	public UIController UI;
	public int LevelEnemies;
	public int EnemyDefeated;
	public int MissionsCompleted;
	public int MissionsTotal;
	public GameObject Character;
	public bool AllKilledComplete;
	public int TotalBoxes;
	public int BoxesDelivered;
	public int GameOverTotal;
	public int GameOverScore;
	// Use this for initialization
	void Start () {
		ConsoliAds.Instance.HideBanner ();
		Screen.SetResolution (1024, 576, true);
		UI = GameObject.Find ("UIController").GetComponent <UIController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void EnemyIncrement ()
	{
		EnemyDefeated++;
		// All four conditions must hold together. Boxes must match exactly, while kills and
		// missions only need to reach their totals, and a false AllKilledComplete blocks the win
		// from any counter.
		if (AllKilledComplete == true && EnemyDefeated >= LevelEnemies && MissionsCompleted >= MissionsTotal && TotalBoxes == BoxesDelivered) {
			StartCoroutine (LevelDone ());
		}
	}
	public void GameOverIncrement ()
	{
		GameOverScore++;
		// Game-over hits count only while AllKilledComplete is set. PlayerDied skips this test and
		// fails the level directly.
		if (AllKilledComplete == true && GameOverScore >= GameOverTotal)
			StartCoroutine (GameOverWait ());
		          
	}
	public void BoxesIncrement()
	{
		BoxesDelivered++;
		if (AllKilledComplete == true && EnemyDefeated >= LevelEnemies && MissionsCompleted >= MissionsTotal && TotalBoxes == BoxesDelivered) {
			StartCoroutine (LevelDone ());
		}
	}
	public void MissionIncrement ()
	{
		MissionsCompleted++;
		if (AllKilledComplete == true && EnemyDefeated >= LevelEnemies && MissionsCompleted >= MissionsTotal && TotalBoxes == BoxesDelivered) {
			StartCoroutine (LevelDone ());
		}
	}
	IEnumerator LevelDone ()
	{
		yield return new WaitForSeconds (1);
		UI.Winner.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		UI.Level_Success.Invoke ();
		Debug.Log ("Level done");
		// For example, finishing Level 3 with LevelsComplete at 2 raises it to 3. Replaying Level
		// 1 afterwards leaves it at 3.
		if (PlayerPrefs.GetInt ("Level") - 1 == PlayerPrefs.GetInt ("LevelsComplete")) {
			PlayerPrefs.SetInt ("LevelsComplete", PlayerPrefs.GetInt ("LevelsComplete") + 1);
		}
		ConsoliAds.Instance.ShowInterstitial (4);
		StartCoroutine(TimeZero ());
	}
	public void PlayerDied () {
		Debug.Log ("Pllayer dead");
		StartCoroutine (GameOverWait ());
	}
	IEnumerator GameOverWait ()
	{
		yield return new WaitForSeconds (1);
		UI.GameOverMenu.Invoke ();
		Debug.Log ("level fail");
		ConsoliAds.Instance.ShowInterstitial (5);
		StartCoroutine(TimeZero ());
	}
	IEnumerator TimeZero () {
		yield return new WaitForSeconds (3);
		// Pauses the game, and CameraAnimation.Start sets the speed back to 1.
		Time.timeScale = 0;
	}

}
