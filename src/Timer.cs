/*
 * Counts Level_clockTime down each frame, shows it as mm:ss, and tells the GameManager the player
 * died when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    public float Level_clockTime;
    public GameManager Gm;
    public bool allowTimer = true;
    bool canshow = true;
    void Start()
    {
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
    public void LevelTimer()
    {
        if (Level_clockTime > 0)
        {
            Level_clockTime -= Time.deltaTime;
        }

        // The cast drops the fraction first: 125.7 gives 2 min and 5 sec, shown as 02:05.
        int sec = (int)Level_clockTime % 60;

        int min = (int)Level_clockTime / 60;

        timerText.text = min.ToString("00") + ":" + sec.ToString("00");
    }

    void Update()
    {

        if (allowTimer)
        {
            LevelTimer();
            if (Level_clockTime <= 0)
            {
                // allowTimer is cleared below, so PlayerDied is called only once.
                Gm.PlayerDied();
                if (canshow)
                {
                    canshow = false;
                }

              allowTimer = false;
            }
        }


    }
}
