/*
 * Steps through cutscene dialogue one line per OK press for five scenes, picked by the sceneNo
 * field. Each scene has its own line counter. Below that scene's end value, a press starts
 * WriteMyText's writetheText coroutine on Convo[counter] with 0.01 as its last argument, then
 * increments the counter. At the end value, the press hides the dialogue text and this button and
 * switches that level's gameplay objects, minimap and controls back on. Every press finishes by
 * making the attached Button non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextConvo : MonoBehaviour
{
    /// <summary>
    /// Must carry both a WriteMyText and a Text component; each line is written into that Text.
    /// </summary>
    public GameObject textobj;
    /// <summary>
    /// Needs at least as many entries as the active scene's end value (4, 3, 3, 2 and 2 for scenes
    /// 1 to 5), or indexing Convo throws before the end branch is reached.
    /// </summary>
    public string[] Convo;
    /// <summary>
    /// Counters start at 0, only grow and are never reset here, so a scene's dialogue plays through
    /// only once for this component.
    /// </summary>
    int scene1Line = 0;
    int scene2Line = 0;
    int scene3Line = 0;
    /// <summary>
    /// Scene 5 trace: Lvl8gangstertalk's call shows Convo[0] and sets this to 1, the next press
    /// shows Convo[1] and sets 2, and the third press ends the scene.
    /// </summary>
    int scene5Line = 0;
    int scene4Line = 0;

    public GameObject cutscenecamera3;
    public GameObject Scene3Gangster;
    public GameObject Scene3MainChar;
    public GameObject Scene3Car;
    public GameObject Scene3TargetCube;

    public GameObject maincamera1;
    public GameObject maincharacter;
    public GameObject fadepain;
    public GameObject car;
    public GameObject scenetext;
    public GameObject scenebutton;


    //level2
    public GameObject Level2CutSceneCam1;
    public GameObject Level2CutSceneGangster1;
    public GameObject Level2CutSceneGangster2;
    public GameObject Level2CutSceneGangster3;
    public GameObject Level2CutSceneMainGansgter;
    public GameObject Level2MainCharCam;
    public GameObject Level2MainChar;

    public Image leftAnalog;
    public Image leftAnalogBG;

    public GameObject Level2RichMan;

    public GameObject Minimap;
    public GameObject Mmap;

    public GameObject Informant;

    public Image LeftAnalog;
    public Image LeftAnalogBg;

    public GameObject InfBox;

    public GameObject Lvl3AgainstEnem;
    public Image PunchButton;


    public GameObject Lvl6Boss;
    public GameObject Lvl6ConvoBox;
    public GameObject Lvl6Gansgter1;
    public GameObject Lvl6Gangster2;


    public GameObject Lvl8Gangster;
    public GameObject Lvl8ConvoBox;
    public GameObject shootbutton;
    public GameObject Lvl8Gansgters;

    public GameObject PlantBox;


    public GameObject SuccesfulIm;


    public GameObject Dancing;


    public GameObject PHealth;


    public GameObject pause;
    public GameObject waiting;

    public GameObject killbutton;

    /// <summary>
    /// Chooses the switch case; callers must set it before calling OkPressted.
    /// </summary>
    public int sceneNo;

    // Start is called before the first frame update
    void Start()
    {

     
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OkPressted(int sceneNo2)
    {
        // The switch reads the sceneNo field; a value outside 1 to 5 matches no case, so the press
        // only disables the Button.
        switch (sceneNo)
        {
            case 1:
                if (scene1Line == 4)
                {
                    scenetext.SetActive(false);
                    gameObject.SetActive(false);

                    cutscenecamera3.SetActive(false);
                    // DestroyImmediate removes the cutscene characters at once, while Destroy
                    // removes the car and cube at the end of the frame.
                    DestroyImmediate(Scene3Gangster);
                    DestroyImmediate(Scene3MainChar);
                    Destroy(Scene3Car);
                    Destroy(Scene3TargetCube);

                    // The gameplay camera, character, car, health and pause objects appear only
                    // once all four lines have been shown and OK is pressed again.
                    maincamera1.SetActive(true);
                    maincharacter.SetActive(true);
                    car.SetActive(true);
                    PHealth.SetActive(true);
                    pause.SetActive(true);
                    






                }
                else
                {
                    // The coroutine runs on this component, so it stops when an end branch
                    // deactivates this object, even in the middle of a line.
                    StartCoroutine(textobj.GetComponent<WriteMyText>().writetheText(textobj.GetComponent<Text>(), Convo[scene1Line], .01f));

                    scene1Line++;
                }
                break;

                //level2 cutscene
            case 2:
                if (scene2Line == 3)
                {
                    scenetext.SetActive(false);
                    gameObject.SetActive(false);

                    Level2CutSceneCam1.SetActive(false);
                    Level2CutSceneGangster1.SetActive(false);
                    Level2CutSceneGangster2.SetActive(false);
                    Level2CutSceneGangster3.SetActive(false);
                    Level2CutSceneMainGansgter.SetActive(false);

                    Minimap.SetActive(true);
                    // Points the minimap at the level-2 character before that character is
                    // activated below.
                    Mmap.GetComponent<bl_MiniMap>().m_Target = Level2MainChar;


                    Level2RichMan.GetComponent<bl_MiniMapItem>().enabled = true;

                    Level2MainChar.SetActive(true);
                    Level2MainCharCam.SetActive(true);
                    Level2RichMan.SetActive(true);

                    leftAnalog.enabled = true;
                    leftAnalogBG.enabled = true;

                    killbutton.SetActive(true);
                    PHealth.SetActive(true);
                    pause.SetActive(true);







                }
                else
                {
                    StartCoroutine(textobj.GetComponent<WriteMyText>().writetheText(textobj.GetComponent<Text>(), Convo[scene2Line], .01f));

                    scene2Line++;
                }
                break;

            //level2 end/incomplete
            case 3:
                if (scene3Line == 3)
                {
                    scenetext.SetActive(false);
                    gameObject.SetActive(false);

                    InfBox.SetActive(false);

                    // Removes the informant's minimap marker and stops the talking animation while
                    // the informant is still active, then hides it.
                    Informant.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Informant.GetComponent<Animator>().SetBool("InfTalk", false);
                    Informant.SetActive(false);
                    
                    SuccesfulIm.SetActive(true);
                    print(PlayerPrefs.GetInt("Level") + "  --  " + PlayerPrefs.GetInt("LevelsComplete"));
                    // Same unlock rule as the level-8 endpoint: advance only when this level is past
                    // the saved progress, and never from level 10.
                    if (PlayerPrefs.GetInt("Level") != 10 && PlayerPrefs.GetInt("Level") > PlayerPrefs.GetInt("LevelsComplete"))
                    {
                        PlayerPrefs.SetInt("LevelsComplete", PlayerPrefs.GetInt("Level"));


                    }
                    
                   
                    
                }
                else
                {
                    StartCoroutine(textobj.GetComponent<WriteMyText>().writetheText(textobj.GetComponent<Text>(), Convo[scene3Line], .01f));

                    scene3Line++;
                }
                break;

            case 4:
                print("Temp4 = " + scene4Line);

                // Scene 4 ends after two lines, turning on both gangsters, the dancing object and
                // the shoot button.
                if (scene4Line == 2)
                {
                    scenetext.SetActive(false);
                    gameObject.SetActive(false);

                    leftAnalog.enabled = true;
                    leftAnalogBG.enabled = true;
                    Lvl6Boss.SetActive(false);
                    Lvl6Boss.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Lvl6ConvoBox.SetActive(false);
                    Lvl6Gangster2.SetActive(true);
                    Lvl6Gansgter1.SetActive(true);
                    Dancing.SetActive(true);
                    shootbutton.SetActive(true);




                }
                else
                {
                    print("here");
                    StartCoroutine(textobj.GetComponent<WriteMyText>().writetheText(textobj.GetComponent<Text>(), Convo[scene4Line], .01f));

                    scene4Line++;
                }
                break;
            //scene4ends



            case 5:
                // Scene 5 shows two lines before ending.
                if (scene5Line == 2)
                {
                    scenetext.SetActive(false);
                    gameObject.SetActive(false);

                    // Shows the left analog images again when the talk ends.
                    leftAnalog.enabled = true;
                    leftAnalogBG.enabled = true;

                    Lvl8Gangster.SetActive(false);
                    Lvl8Gangster.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Lvl8ConvoBox.SetActive(false);

                    Lvl8Gansgters.SetActive(true);
                    PlantBox.SetActive(true);

                   

                }
                else
                {
                    StartCoroutine(textobj.GetComponent<WriteMyText>().writetheText(textobj.GetComponent<Text>(), Convo[scene5Line], .01f));

                    scene5Line++;
                }
                break;
        }


        // Runs after every case, so a press always leaves the Button non-interactable until
        // something else turns it back on; the end branches have already deactivated this object
        // by this point.
        gameObject.GetComponent<Button>().interactable = false;

    }

   

}
