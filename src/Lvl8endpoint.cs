using UnityEngine;

public class Lvl8endpoint : MonoBehaviour
{
    public GameObject Successful;
    public GameObject Lvl8Gangsters;
    public GameObject MainChar;
    bool canshow = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "MainChar")
        {
            Lvl8Gangsters.SetActive(false);
            Successful.SetActive(true);
            print(PlayerPrefs.GetInt("Level") + "  --  " + PlayerPrefs.GetInt("LevelsComplete"));
            // Unlocks the next level only when the current one is past the saved progress, and never
            // from level 10. For example, Level 5 with LevelsComplete 4 gives 5, while Level 3 with
            // LevelsComplete 5 changes nothing. Missing keys read as 0.
            if (PlayerPrefs.GetInt("Level")!=10 && PlayerPrefs.GetInt("Level") > PlayerPrefs.GetInt("LevelsComplete"))
            {
                PlayerPrefs.SetInt("LevelsComplete", PlayerPrefs.GetInt("Level"));
               

            }
            // Limits the ad to the first entry.
            if(canshow)
            {
                ConsoliAds.Instance.ShowInterstitial(4);
                canshow = false;
            }
            // Freezes the game. The menu, next and retry handlers restore timeScale to 1.
            Time.timeScale = 0;
            MainChar.SetActive(false);
        }
    }

}
