using UnityEngine;

/// <summary>
/// Double press of Escape within 0.3 seconds opens the quit popup and pauses the game.
/// </summary>
public class QuitApp : MonoBehaviour
{
    private static QuitApp instance;
    private uint exitCount = 0;
    public GameObject ExitPopup;
    [SerializeField]
    int AdIndex = 1;
    // Use this for initialization
    void Start()
    {
        // Only the first instance is kept across scene loads; a later one, from the scene loaded
        // again, goes.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            exitCount++;
            // The reset timer starts on the first press only, so a second press must land within
            // 0.3 seconds of it.
            if (!IsInvoking("disableDoubleClick"))
            {
                Invoke("disableDoubleClick", 0.3f);
            }
        }

        if (exitCount == 2)
        {
            ShowQuitPanel();
            CancelInvoke("disableDoubleClick");
            // Pauses gameplay while the popup is open; ExitNo restores timeScale 1.
            Time.timeScale = 0;
        }
    }
    public void ShowQuitPanel()
    {
        ExitPopup.SetActive(true);
        exitCount = 0;
        ConsoliAds.Instance.ShowInterstitial(AdIndex);
    }
    public void ChangeToGamePlay()
    {
        Application.LoadLevel("GamePlay");
    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        // Undoes the pause set when the popup opened.
        Time.timeScale = 1;
        ExitPopup.SetActive(false);
    }

    void disableDoubleClick()
    {
        exitCount = 0;
    }
}
