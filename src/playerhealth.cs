/*
 * Lowers the player's health, an Image fill, in the Damage coroutine and flashes the HUD; at zero
 * it plays the death animation, idles the listed enemies and, one second later, tells the
 * GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class playerhealth : MonoBehaviour
{
    public GameManager gm;
    public GameObject PlayerFight;
    public GameObject Health;
    public GameObject Gangster;
    public bool PlayerDied;
    public vHUDController hud;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        hud = vHUDController.instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator Damage(float amount)
    {
        // Unity clamps fillAmount to 0..1, so a 0.3 hit at 0.2 leaves 0, which meets the check
        // below.
        Health.GetComponent<Image>().fillAmount -= amount;
        if (hud != null)
        {
            hud.damageImage.enabled = true;
            hud.damaged = true;
        }
        // Death runs once: a later hit finds PlayerDied set.
        if (Health.GetComponent<Image>().fillAmount <= 0 && !PlayerDied)
        {
            transform.gameObject.GetComponent<Animator>().SetTrigger("DeathPl");
            foreach (GameObject Enem in PlayerFight.GetComponent<PlayerFight>().Enemies)
            {
                Enem.GetComponent<Animator>().SetBool("Idle", true);
            }
            
            PlayerDied = true;      

            // Damage must run through StartCoroutine, or this wait and the call after it never
            // happen.
            yield return new WaitForSeconds(1f);
            gm.PlayerDied();
        }
    }
}
