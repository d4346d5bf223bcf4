/*
 * Starts the level-8 boss conversation when the main character enters this trigger. It hides the
 * trigger and the left analog images, plays BossTalk, and hands Conversation5 to the OkButton's
 * NextConvo as scene 5. It then calls OkPressted once to show the first line, and Update keeps the
 * character facing the boss from then on.
 */
using UnityEngine;
using UnityEngine.UI;
public class Lvl8gangstertalk : MonoBehaviour
{
    public GameObject Boss;
    public GameObject MainChar;
    public string[] Conversation5;
    public GameObject CutSceneText;
    public GameObject OkButton;
    public Image LeftAnalog;
    public Image LeftAnalogBg;
    bool Reached;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Reached == true)
        {
            MainChar.transform.LookAt(Boss.transform);
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "MainChar")
        {
            // Turning off the collider stops a second entry from restarting the conversation.
            GetComponent<BoxCollider>().enabled = false;
            Reached = true;
            LeftAnalog.enabled = false;
            LeftAnalogBg.enabled = false;
            Boss.GetComponent<Animator>().SetBool("BossTalk", true);
           
            GetComponent<MeshRenderer>().enabled = false;
            
            CutSceneText.SetActive(true);
            OkButton.SetActive(true);
            OkButton.GetComponent<NextConvo>().Convo = Conversation5;
            OkButton.GetComponent<NextConvo>().sceneNo = 5;
            OkButton.GetComponent<NextConvo>().OkPressted(5);
        }
    }

}
