/*
 * Waits for the TweenPosition on this object to switch itself off, then toggles the Loading tween.
 * Two seconds later it toggles Loading again and raises MissionThings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CameraAnimation : MonoBehaviour {
	[SerializeField]
	public TriggerEvent MissionThings;
	public EasyTween Loading;
	/// <summary>
	/// Makes the sequence start once, not on every frame after the tween ends.
	/// </summary>
	bool CameraMovement = true;

	// Use this for initialization
	void Start () {
		// Sets time back to normal speed, since GameManager's TimeZero leaves it at 0.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<TweenPosition> ().enabled == false && CameraMovement == true) {
			CameraMovement = false;
			Loading.OpenCloseObjectAnimation ();
			StartCoroutine (MissionStart ());
		}
	}
	IEnumerator MissionStart () {
		yield return new WaitForSeconds (2);
		Loading.OpenCloseObjectAnimation ();
		MissionThings.Invoke ();
	}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
