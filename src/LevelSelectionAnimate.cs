/*
 * Unlocks level buttons from the saved LevelsComplete count and toggles the tween on every
 * level-selection button together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionAnimate : MonoBehaviour
{
    public GameObject[] LevelCompletion;
    public GameObject[] LevelSelectionBtn;
    bool LevelUpdate = true;
    // Use this for initialization
    void Start()
    {
        LevelUpdate = true;
        PlayerPrefs.GetInt("LevelsComplete", 0);
    }
    public void LevelSelectionAnimation()
    {
        foreach (GameObject btn in LevelSelectionBtn)
        {
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }
    void FixedUpdate()
    {
        // Runs once, on the first physics step after Start has set the flag.
        if (LevelUpdate == true)
        {
            int levelsComplete = PlayerPrefs.GetInt("LevelsComplete");
            // With LevelsComplete at 2, entries 0 and 1 become interactable. LevelCompletion must
            // hold at least that many entries.
            for (int i = 0; i < levelsComplete; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }
            LevelUpdate = false;
        }
    }
}
