/*
 * Drives the player's melee, sword and knife attacks and reacts to tagged trigger zones during
 * missions. The attack methods are called from UI buttons or the P and L keys. Each fires an
 * animator trigger and switches on hit colliders, which a coroutine started by name switches off
 * again two seconds later. OnTriggerEnter and OnTriggerExit keep Enemies as the list of enemy
 * roots currently in range, which KnifeAim then targets, and they fire the mission UnityEvents for
 * marker tags. Weapon state lives in the SwordSheathed and SwordHidden flags, flipped by
 * SwitchWeapon and SwordUse respectively.
 */
using Invector;
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerFight : MonoBehaviour
{
    /// <summary>
    /// Listeners are wired in the inspector; this one is invoked when the player enters a
    /// FinalPoint zone.
    /// </summary>
    [SerializeField]
    public TriggerEvent Walk_animation;

    /// <summary>
    /// Invoked on entering a FinalPoint2 zone; BombLeft is invoked on leaving one.
    /// </summary>
    public TriggerEvent SecondMission;

    public TriggerEvent BombLeft;

    public TriggerEvent Fight_Trigger;

    /// <summary>
    /// Parents of the En or Boss colliders now overlapping this trigger, in entry order; index 0 is
    /// the knife's target.
    /// </summary>
    public List<GameObject> Enemies;
    public GameObject Knife;

    public GameObject DummyCharacter;

    GameObject thrownKnife;

    public GameObject RightHand;

    public GameObject[] Hands;
    public GameObject[] Legs;

    public GameObject SwordWeapon;

    private bool fireShooting = true;
    public GameManager Gm;
    public EasyTween Loading;

    public Button Punch;
    public Button Sword;
    public Button KnifeBtn;
    public Button SpecialMoveBtn;
    public Button SwitchBtn;
    bool FriendTalkEnable = true;
    /// <summary>
    /// Cleared on the first frame the Sword button is active, so Fight_Trigger is invoked only
    /// once.
    /// </summary>
    bool ChooseSword = true;

    public GameObject SwordAudio;

    public GameObject PickPointObj;
    public GameObject Cam;





    /// <summary>
    /// SwordSheathed tracks the draw or sheathe state chosen in SwitchWeapon; SwordHidden tracks
    /// whether the sword model is shown and is flipped only by SwordUse.
    /// </summary>
    bool SwordSheathed = true;
    bool SwordHidden = true;
    void Start()
    {
        // Replaces any GameManager set in the inspector with the object found by that name.
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {

            Punching();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            SwordFight();
        }
        // Re-checked every frame, so hiding the button in SpecialMove lasts only until a frame in
        // which canSprint is true.
        if (gameObject.GetComponent<vTopDownController>().canSprint)
        {
            SpecialMoveBtn.gameObject.SetActive(true);
        }

        else
        {

            SpecialMoveBtn.gameObject.SetActive(false);
        }
        if (ChooseSword)
        {
            // IsActive is false while the button's object is inactive, so this waits for
            // SwitchWeapon to first show the Sword button.
            if (Sword.IsActive())
            {
                ChooseSword = false;
                Fight_Trigger.Invoke();
            }
        }

    }

    public void Punching()
    {

        // Hand colliders stay on for 2 seconds so hits during the animation register; a second
        // punch starts the timer again, by name so the first one stops.
        gameObject.GetComponent<Animator>().SetTrigger("KickT");
        foreach (GameObject g in Hands)
        {
            g.GetComponent<BoxCollider>().enabled = true;
        }
        StopCoroutine("HandFalse");
        StartCoroutine("HandFalse");
    }
    IEnumerator HandFalse()
    {
        yield return new WaitForSeconds(2);
        foreach (GameObject g in Hands)
        {
            g.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void SwitchWeapon()
    {
        // Switching stays locked until SwordUse runs and re-enables the button; while crouching
        // nothing switches, so the button stays free.
        SwitchBtn.interactable = gameObject.GetComponent<vThirdPersonMotor>().crouch;

        // SwordSheathed is only flipped when a branch runs.
        if ((SwordSheathed) && (gameObject.GetComponent<vThirdPersonMotor>().crouch == false))
        {



            // Drawing the sword swaps the button set: Sword shown, Knife and Punch hidden; the
            // else branch restores them.
            gameObject.GetComponent<Animator>().SetTrigger("SwordOpen");
            Sword.gameObject.SetActive(true);
            KnifeBtn.gameObject.SetActive(false);
            Punch.gameObject.SetActive(false);
            SwordSheathed = false;



        }

        else if (gameObject.GetComponent<vThirdPersonMotor>().crouch == false)
        {


            gameObject.GetComponent<Animator>().SetTrigger("SwordClose");

            KnifeBtn.gameObject.SetActive(true);
            Sword.gameObject.SetActive(false);
            Punch.gameObject.SetActive(true);
            SwordSheathed = true;


        }
    }

    public void SwordUse()
    {
        // Unlocks the Switch button that SwitchWeapon disabled, then toggles the visible sword
        // model.
        SwitchBtn.interactable = true;



        if (SwordHidden)
        {
            SwordWeapon.SetActive(true);
            SwordHidden = false;
        }
        else
        {
            SwordWeapon.SetActive(false);
            SwordHidden = true;
        }
    }

    public void SpecialMove()
    {
        gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
        gameObject.GetComponent<Animator>().SetTrigger("SpecialMove");
        foreach (GameObject g in Legs)
        {
            g.GetComponent<BoxCollider>().enabled = true;
        }
        SpecialMoveBtn.gameObject.SetActive(false);
        // Same restart by name as in Punching: the leg colliders stay on for two seconds after the
        // last special move.
        StopCoroutine("LeftLegFalse");
        StartCoroutine("LeftLegFalse");
    }
    IEnumerator LeftLegFalse()
    {
        yield return new WaitForSeconds(2);
        foreach (GameObject g in Legs)
        {
            g.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void SwordFight()
    {

        gameObject.GetComponent<Animator>().SetTrigger("SwordAtt");
        SwordAudio.GetComponent<AudioSource>().Play();
        SwordWeapon.GetComponent<BoxCollider>().enabled = true;
        // The trail shows for the swing, until SwordFalse turns it off with the collider.
        SwordWeapon.GetComponent<TrailRenderer>().enabled = true;

        // Restarting by name means rapid swings keep the collider and trail on until two seconds
        // after the last swing.
        StopCoroutine("SwordFalse");
        StartCoroutine("SwordFalse");
    }
    IEnumerator SwordFalse()
    {
        yield return new WaitForSeconds(2);
        SwordWeapon.GetComponent<BoxCollider>().enabled = false;
        SwordWeapon.GetComponent<TrailRenderer>().enabled = false;
    }

    public void KnifeThrow()
    {
        gameObject.GetComponent<Animator>().SetTrigger("KnifeThrow");
    }

    public void KnifeAim()
    {
        // The knife flies along the hero's facing once LookAt has turned him to the target.
        thrownKnife = Instantiate<GameObject>(Knife, RightHand.transform.position, Quaternion.identity);
        thrownKnife.SetActive(true);

        Rigidbody rb = thrownKnife.GetComponent<Rigidbody>();
        // With no enemy in range, the knife is still thrown along the current facing and nobody
        // takes damage.
        if (Enemies.Count != 0)
        {
            gameObject.transform.LookAt(Enemies[0].transform);
            // The hit animation and 0.5 damage apply at once, whether or not the knife reaches the
            // enemy; EnemyDamage runs as a coroutine on the enemy's own EnemHealth.
            Enemies[0].GetComponent<Animator>().SetTrigger("HitToBody");
            Enemies[0].GetComponent<EnemHealth>().StartCoroutine(Enemies[0].GetComponent<EnemHealth>().EnemyDamage(0.5f));
        }
        rb.AddForce(transform.forward * 1200);
    }

    public void ClimbBuildings()
    {
        gameObject.GetComponent<Animator>().SetBool("ClimbOver", true);
        // Unlike the attack timers, this is not restarted by name, so every call schedules its own
        // reset one second later.
        StartCoroutine(ClimbFalse());
    }
    IEnumerator ClimbFalse()
    {
        yield return new WaitForSeconds(1);

        gameObject.GetComponent<Animator>().SetBool("ClimbOver", false);
    }

    /// <summary>
    /// Serializable so the parameterless event and its listeners show in the inspector for the
    /// fields above.
    /// </summary>
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "En") || (other.gameObject.tag == "Boss"))
        {
            Debug.Log("han");
            // The tagged collider is a child of the enemy root; the Contains check keeps each root
            // listed once even if it has several tagged colliders.
            if (!Enemies.Contains(other.transform.parent.gameObject))
            {
                Enemies.Add(other.transform.parent.gameObject);
            }
        }
        if (other.gameObject.tag == "FinalPoint")
        {
            Walk_animation.Invoke();
            // The camera and dummy hand-off happen only if a DummyCharacter is assigned;
            // Walk_animation is invoked either way.
            if (DummyCharacter != null)
            {
                Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = DummyCharacter.transform;
                DummyCharacter.GetComponent<Animator>().SetBool("Walk", true);
            }
        }
        if (other.gameObject.tag == "CubeDrop")
        {
            PickPointObj.GetComponent<PickObjects>().BTN.gameObject.SetActive(true);
        }


        if (other.gameObject.tag == "FinalPoint2")
        {
            SecondMission.Invoke();
        }
        if (other.gameObject.tag == "FinalComplete")
        {
            // Untagging and deactivating the marker means it counts toward MissionIncrement only
            // once.
            other.gameObject.tag = "Untagged";
            other.gameObject.SetActive(false);
            Gm.MissionIncrement();
        }
        if (other.gameObject.tag == "Bomb")
        {
            // A bomb empties the health bar and starts playerhealth's Damage coroutine by name,
            // with 0.
            gameObject.GetComponent<playerhealth>().Health.GetComponent<Image>().fillAmount = 0;
            gameObject.GetComponent<playerhealth>().StartCoroutine("Damage", 0);
        }

        if (other.gameObject.tag == "Police")
        {
            // Disabling the police collider means the talk animation starts only on first contact.
            other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
            FriendTalkEnable = false;
            other.gameObject.GetComponentInParent<Animator>().SetBool("Talk", true);
            other.gameObject.GetComponentInParent<Animator>().SetBool("Idle", true);
        }

    }

    /// <summary>
    /// Waits two seconds, then plays the Loading tween's open or close animation.
    /// </summary>
    IEnumerator TalkWait()
    {
        yield return new WaitForSeconds(2f);
        Loading.OpenCloseObjectAnimation();
    }
    void OnTriggerExit(Collider other)
    {
        // Police parents are removed here too; Remove only runs for roots that are already listed.
        if ((other.gameObject.tag == "En") || (other.gameObject.tag == "Police") || (other.gameObject.tag == "Boss"))
        {
            if (Enemies.Contains(other.transform.parent.gameObject))
            {
                Enemies.Remove(other.transform.parent.gameObject);
            }
        }

        // Leaving the zone whose entry invoked SecondMission invokes BombLeft.
        if (other.gameObject.tag == "FinalPoint2")
        {
            BombLeft.Invoke();
        }
        if (other.gameObject.tag == "CubeDrop")
        {
            // Hides the pick button that entering the CubeDrop zone showed.
            PickPointObj.GetComponent<PickObjects>().BTN.gameObject.SetActive(false);
        }










    }

}
