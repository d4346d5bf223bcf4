/*
 * Shows a list of dialogue strings in a UI Text, one per call to next. Once the list runs out,
 * each further call sets the Character's Begging flag and raises Finish_Convo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AllConversations : MonoBehaviour {
	[SerializeField]
	public TriggerEvent Finish_Convo;
	/// <summary>
	/// This is static, so every instance shares one position. Start puts it back to 0.
	/// </summary>
	static int line = 0;
	public GameObject Character;
	public string[] Conversation;
	public Text Convo;
	public GameObject TextEditor;
	public Button NextBtn;

	// Use this for initialization
	void Start () { 
		line = 0;
		Convo.text = Conversation[line];
		line++;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void next()
	{
		// With three strings, Start shows index 0 and sets 1, and next shows 1 and then 2. The
		// next call sees 3 and finishes, and so does every call after it.
		if (line != Conversation.Length) {
			Convo.text = Conversation [line];
			line++;
		} else
			{
			if (Character != null) {
				Character.GetComponent<Animator> ().SetBool ("Begging", true);
			}
				Finish_Convo.Invoke ();
			}
		}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
