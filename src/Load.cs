/*
 * Runs each time the loading screen is enabled. After a Play press it waits ten seconds, opens
 * level selection, starts the menu character walking, hides the sword and hides itself a second
 * later. Otherwise it waits ten seconds and loads the scene named "Level " plus the saved level
 * number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    public GameObject LevelSelection;
    public GameObject Loading;
    public bool loading;
    public bool PlayPress;
    public GameObject Character;
    public GameObject sword;
    void OnEnable()
    {
        if (PlayPress)
        {
            StartCoroutine(PlayWait());
            // Cleared so that the next enabling takes the scene-loading path.
            PlayPress = false;
        }
        else {
            StartCoroutine(LevelSelectionWait());
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator PlayWait()
    {
        yield return new WaitForSeconds(10);
        LevelSelection.SetActive(true);
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        Character.GetComponent<Animator>().SetTrigger("Walk");
        sword.SetActive(false);
        StartCoroutine(LoadingDestroyWait());
    }
    IEnumerator LoadingDestroyWait()
    {
        yield return new WaitForSeconds(1);
        Loading.SetActive(false);
    }
    IEnumerator LevelSelectionWait()
    {
        yield return new WaitForSeconds(10);
        // For example, a saved Level of 3 loads the scene "Level 3".
        SceneManager.LoadScene("Level " + PlayerPrefs.GetInt("Level"));
        StartCoroutine(LoadingEndWait());
    }
    IEnumerator LoadingEndWait()
    {
        yield return new WaitForSeconds(3);
        Loading.SetActive(false);
    }
}
