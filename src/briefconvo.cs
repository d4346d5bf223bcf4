/*
 * Drives a tap-through mission briefing. Each click routed to OkPress either types a line of Convo
 * into textobj or closes the briefing and turns on the gameplay HUD plus the objects for the
 * mission picked by BriefNo. The presses counter is the only state kept across calls: it climbs
 * from 0 to 1 on the first press and then stays at 1. Every call ends by making this object's
 * Button non-interactable, so a further click only arrives after something makes it interactable
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class briefconvo : MonoBehaviour
{

	/// <summary>
	/// Must hold both a WriteMyText and a Text component; the Text is handed to that WriteMyText's
	/// writetheText coroutine along with the line to show.
	/// </summary>
	public GameObject textobj;
	/// <summary>
	/// Only Convo[0] is ever read, because presses is 0 on the single press that types text; an
	/// empty array throws on that first press.
	/// </summary>
	public string[] Convo;
	/// <summary>
	/// Shared by every case: 0 means no line has been shown yet, and 1 means the next press ends
	/// the briefing.
	/// </summary>
	int presses = 0;
	public GameObject minimap;
	/// <summary>
	/// Must carry a bl_MiniMap component, whose m_Target every case points at Lvl3MainChar.
	/// </summary>
	public GameObject Mmap;

	/// <summary>
	/// These are Image components, so the stick and its background are shown by setting enabled
	/// rather than SetActive.
	/// </summary>
	public Image LeftAnalog;
	public Image LeftAnalogBg;


	public GameObject Informant;
	public GameObject InfoBox;
	public GameObject Lvl3MainChar;
	public GameObject BriefButton;
	public GameObject Briefbar;
	public GameObject Lvl4Gangster;
	public GameObject TimeImage;
	public GameObject ShootB;
	public GameObject Lvl5Police;
	public GameObject Lvl6Boss;
	public GameObject Lvl6ConvoBox;
	public GameObject Lvl8ConvoBox;
	public GameObject Lvl8ConvoGangster;
	public GameObject Lvl3AgainstEnem;
	public Image PunchButton;
	public GameObject LvlShootEnemy1;
	public GameObject LvlShootEnemy2;
	public GameObject LvlShootEnemySp1;
	public GameObject LvlShootEnemySp2;
	public GameObject Lvl10Enemy1;
	public GameObject Lvl10Enemy2;
	public GameObject Lvl8FolGangster;
	public GameObject PButton;
	public GameObject PHealth;
	public GameObject pause;
	/// <summary>
	/// Chooses the switch case from 1 to 8; any other value skips the switch and only disables the
	/// button.
	/// </summary>
	public int BriefNo;


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The branch comes from BriefNo, not from the argument. Example with BriefNo 3: the first call
	/// types Convo[0] and sets presses to 1; the second call hides BriefButton and Briefbar and
	/// shows the minimap, HUD, ShootB and Lvl5Police.
	/// </summary>
	public void OkPress(int br2)
	{
		switch(BriefNo)
		{
		case 1:
			// Later presses leave the count at 1 and run this block again.
			if (presses == 1)
			{
				// Every case opens with the same steps: hide the briefing UI, then show the
				// minimap following Lvl3MainChar, the joystick, health and pause.
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				// Both the informant's bl_MiniMapItem component and the object itself are switched
				// on.
				Informant.GetComponent<bl_MiniMapItem> ().enabled = true;
				Informant.SetActive (true);
				InfoBox.SetActive (true);
			}

			else
			{
				// The typing coroutine is started on this component, so it runs only while this
				// object stays active; presses rises at once, not when typing finishes.
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 2:
			// Same two-press pattern as case 1; this case also brings up Lvl4Gangster with its
			// minimap item, ShootB and TimeImage.
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				Lvl4Gangster.GetComponent<bl_MiniMapItem> ().enabled = true;
				Lvl4Gangster.SetActive (true);
				ShootB.SetActive (true);
				TimeImage.SetActive (true);


			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 3:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				ShootB.SetActive (true);
				Lvl5Police.SetActive (true);
				Lvl5Police.GetComponent<bl_MiniMapItem> ().enabled = true;


			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 4:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				// This case shows no shooting control; it opens Lvl6Boss and its convo box
				// instead.
				Lvl6Boss.SetActive (true);
				Lvl6ConvoBox.SetActive (true);;



			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 5:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				Lvl8ConvoGangster.SetActive (true);
				Lvl8ConvoBox.SetActive (true);

			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 6:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				Lvl8FolGangster.SetActive (true);
			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 7:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				ShootB.SetActive (true); 
				// The enemies are moved to their spawn points before being activated, so they
				// appear there rather than wherever they last stood.
				LvlShootEnemy1.transform.position = LvlShootEnemySp1.transform.position;
				LvlShootEnemy2.transform.position = LvlShootEnemySp2.transform.position;
				LvlShootEnemy1.SetActive(true);
				LvlShootEnemy2.SetActive(true);
				Lvl10Enemy1.SetActive (true);
				Lvl10Enemy2.SetActive (true);
			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;
		case 8:
			if (presses == 1)
			{
				BriefButton.SetActive (false);
				Briefbar.SetActive (false);
				minimap.SetActive (true);
				Mmap.GetComponent<bl_MiniMap> ().m_Target = Lvl3MainChar;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				LeftAnalog.enabled = true;
				LeftAnalogBg.enabled = true;
				PHealth.SetActive (true);
				pause.SetActive (true);
				Lvl3AgainstEnem.SetActive (true);
				Lvl3AgainstEnem.GetComponent<bl_MiniMapItem> ().enabled = true;
				PButton.SetActive (true);
				// PunchButton is an Image, so it is shown through enabled, while PButton is shown
				// through SetActive.
				PunchButton.enabled = true;
			}

			else
			{
				StartCoroutine (textobj.GetComponent<WriteMyText> ().writetheText(textobj.GetComponent<Text>(), Convo[presses], 0.01f));
				presses++;
			}

			break;


		}

		// Runs after every case, and for an unmatched BriefNo too, so each click locks this
		// object's Button.
		gameObject.GetComponent<Button>().interactable = false;
	}
}
