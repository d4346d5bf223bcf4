/*
 * Runs the main menu. On start it shows a banner and an interstitial ad and toggles every menu
 * button's tween. PlayGame toggles the buttons away and locks them; four seconds later it unlocks
 * them, marks Loading for the Play path, shows it and shows another interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimate : MonoBehaviour
{
    public GameObject[] MainMenuBtn;
    public GameObject LevelSelection;
    public GameObject Loading;
    /// <summary>
    /// This is a serialized public field, so a scene can set it false to skip the opening tween.
    /// </summary>
    public bool Starter = true;
    // Use this for initialization
    void Start()
    {
        ConsoliAds.Instance.ShowBanner(9);
        ConsoliAds.Instance.ShowInterstitial(0);
        if (Starter)
        {
            foreach (GameObject btn in MainMenuBtn)
            {
                btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            Starter = false;
        }
    }

    public void MainMenuAnimation()
    {
        foreach (GameObject btn in MainMenuBtn)
        {
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }
    public void PlayGame()
    {
        foreach (GameObject btn in MainMenuBtn)
        {
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                  // Entries without a Button are only tweened.
                  if (btn.GetComponent<Button>() != null)
            {
                btn.GetComponent<Button>().interactable = false;
            }
        }
        // The buttons stay locked until PlayGameWait frees them, so a repeated press can't start
        // the sequence again in the meantime.
        StartCoroutine(PlayGameWait());
    }
    IEnumerator PlayGameWait()
    {
        yield return new WaitForSeconds(4);
        foreach (GameObject btn in MainMenuBtn)
        {
            if (btn.GetComponent<Button>() != null)
            {
                btn.GetComponent<Button>().interactable = true;
            }
        }
        // PlayPress must be set before activation, because Load reads it in OnEnable, which runs
        // during SetActive(true).
        Loading.GetComponent<Load>().PlayPress = true;
        Loading.SetActive(true);

        ConsoliAds.Instance.ShowInterstitial(1);
    }
    /// <summary>
    /// A level button's handler: saves the chosen level under "Level" and shows Loading, whose Load
    /// then loads that level's scene.
    /// </summary>
    public void LevelSelect(int Level)
    {
        PlayerPrefs.SetInt("Level", Level);
        Loading.SetActive(true);
    }
}
