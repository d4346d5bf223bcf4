/*
 * Plays two sounds and stops audio on request. EndAnimation hides its parent and adds to a static
 * counter, so a later Start, when the scene loads again, hides the splash at once.
 */
using UnityEngine;

public class LoadingTimer : MonoBehaviour
{
    public GameObject MainMenu;
    public AudioClip Sound;
    /// <summary>
    /// Being static, this survives scene loads within one run of the app, and only the value 1
    /// skips the splash.
    /// </summary>
    public static int iterator = 0;
    private AudioSource Audio;
    // Use this for initialization
    void Start()
    {
        if (iterator == 1)
        {
            gameObject.transform.parent.gameObject.SetActive(false);
        }
     
    }
    void CallAd()
    {
    
    }
    public void Sound1()
    {
        Audio = gameObject.GetComponent<AudioSource>();
        Audio.Play();
    }
    /// <summary>
    /// Sound1 must run first, because it fetches the AudioSource used here.
    /// </summary>
    public void Sound2()
    {
        Audio.clip = Sound;
        Audio.Play();
    }
    public void Stop()
    {
        Audio.Stop();
    }
    public void EndAnimation()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
        iterator++;
        print ("MenuCall1");
    }
}
