/*
 * At scene start it either plays the intro camera animation and, over four seconds, toggles
 * Loading twice before handing control to the third-person player, or, with CameraAnimation off,
 * hands control over at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameManagerLvl2 : MonoBehaviour {
	[SerializeField]
	public TriggerEvent Start_Animation;
	public TriggerEvent ThirdPersonControl;
	public EasyTween Loading;
	public bool CameraAnimation = true;
	// Use this for initialization
	void Start ()
    {
		if (CameraAnimation == true) {
			Start_Animation.Invoke ();
			StartCoroutine (StartWait ());
		} else {
			ThirdPersonControl.Invoke ();
		}
	}
	IEnumerator StartWait () { 
		yield return new WaitForSeconds (2);
		Loading.OpenCloseObjectAnimation ();
		// These waits are chained: Loading toggles two seconds after the intro starts, then two
		// seconds later it toggles again and ThirdPersonControl fires.
		StartCoroutine (ThirdPersonWait ());
	}
	IEnumerator ThirdPersonWait () {
		yield return new WaitForSeconds (2);
		Loading.OpenCloseObjectAnimation ();
		ThirdPersonControl.Invoke ();
}
	// Update is called once per frame
	void Update () {
	
	}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
