using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The level's end screens, found by GameManager on the object named "UIController".
/// </summary>
public class UIController : MonoBehaviour {
	[SerializeField]
	public TriggerEvent Level_Success;
	public TriggerEvent GameOverMenu;
	// Opened with its EasyTween when the level is won.
	public GameObject Winner;

	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
