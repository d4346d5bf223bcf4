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
            print(PlayerPrefs.GetInt("levelNo") + "  --  " + PlayerPrefs.GetInt("NextLevel"));
            // Unlocks the next level only when the current one is at or beyond progress, and never
            // from level 10. For example, levelNo 5 with NextLevel 5 gives 6, while levelNo 3 with
            // NextLevel 6 changes nothing. Missing keys read as 0.
            if (PlayerPrefs.GetInt("levelNo")!=10 && PlayerPrefs.GetInt("levelNo") >= PlayerPrefs.GetInt("NextLevel"))
            {
                PlayerPrefs.SetInt("NextLevel", PlayerPrefs.GetInt("levelNo") + 1);
               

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
