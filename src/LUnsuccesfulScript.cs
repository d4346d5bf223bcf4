/*
 * Button handlers for the pause and level-result screens. Pause freezes time with timeScale 0,
 * shows the paused panel and requests interstitial 3. Every other handler sets timeScale back to 1
 * first, because timeScale carries over into a newly loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LUnsuccesfulScript : MonoBehaviour
{
    public GameObject paused;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Retry()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void pause()
    {
        Time.timeScale = 0f;
        paused.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(3);

    }

    public void resume()
    {
        Time.timeScale = 1f;
        paused.SetActive(false);
    }

    public void Mainmenu()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    public void Next()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(1);
    }
}
