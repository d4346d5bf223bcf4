/*
 * Fills a progress image while the plant button is held, or by one step on each B key-down, and
 * raises Bomb_Trigger once the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BombBar : MonoBehaviour {
	[SerializeField]
	public TriggerEvent Bomb_Trigger;
	bool PlantBomb;
	public Image BombPlantBar;
	/// <summary>
	/// This latch stays true until the trigger fires, so Bomb_Trigger is raised at most once.
	/// </summary>
	bool BombPlanted= true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (PlantBomb || Input.GetKeyDown(KeyCode.B)) {
			// Image clamps fillAmount to 1, so the bar lands exactly on 1 after about 334 steps of
			// 0.003, as the == 1 test needs.
			BombPlantBar.fillAmount = BombPlantBar.fillAmount + 0.003f;
			if (BombPlantBar.fillAmount == 1 && BombPlanted == true) {
				BombPlanted = false;
				Bomb_Trigger.Invoke ();
			}
		}
	
	}
	public void BombPress () {
		PlantBomb = true;
		BombPlantBar.gameObject.SetActive (true);
	}
	public void BombNotPress () {
		PlantBomb = false;
		BombPlantBar.gameObject.SetActive (false);
	}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
