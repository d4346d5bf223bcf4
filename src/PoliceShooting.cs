/*
 * Makes a police unit, Alis, chase and shoot the player once the player has entered this object's
 * trigger. On each frame while caught and alive, Alis faces Lvl3MainChar. Outside stopping
 * distance it walks its NavMeshAgent toward Target; inside, it plays the shoot animation and
 * starts at most one Fire coroutine. Each shot deals damage straight to Target's playerhealth.
 * Movement stops when NotDead is cleared, or once the player dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PoliceShooting : MonoBehaviour
{
    public GameObject bullet;
    public GameObject Gun;
    NavMeshAgent nav;
    Animator anim;
    float distance;
    public bool caught;
    public GameObject Target;
    public Transform Lvl3MainChar;
    public GameObject Alis;
    public GameObject BulletAudio;

    GameObject firedBullet;
    public bool NotDead = true;
    float maxvalue = 1f;
    bool StopOnDeath = true;
    bool PoliceShoot = true;
    void Start()
    {
        nav = Alis.GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if ((caught) && (NotDead == true))
        {
            distance = Vector3.Distance(transform.position, Target.transform.position);
            Alis.transform.LookAt(Lvl3MainChar);
            // Distance is measured from this object, not from Alis; with a stoppingDistance of 5,
            // a target 4 units off is shot at and one 6 units off is chased.
            if (distance <= nav.stoppingDistance)
            {
                Alis.GetComponent<Animator>().SetBool("Shoot", true);
                Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
                // PoliceShoot is cleared here and set again at the end of Fire, so shots come
                // about one second apart.
                if (PoliceShoot)
                {
                    PoliceShoot = false;
                    StartCoroutine(Fire());
                }
            }
            else
            {
                Alis.GetComponent<Animator>().SetBool("EnemyMove", true);
                nav.SetDestination(Target.transform.position);
            }


        }
        else if (NotDead == false)
        {
            caught = false;
            nav.Stop();
        }
        // StopOnDeath makes the stop run once after the player dies.
        if ((Lvl3MainChar.gameObject.GetComponent<playerhealth>().PlayerDied)&&(StopOnDeath))
        {
            StopOnDeath = false;
            caught = false;
            NavStop();
        }
    }
    IEnumerator Fire()
    {
        yield return new WaitForSeconds(1);

        firedBullet = Instantiate<GameObject>(bullet, Gun.transform.position, Quaternion.identity);
        firedBullet.SetActive(true);

        Rigidbody rb = firedBullet.GetComponent<Rigidbody>();

        // Force is along this object's forward, which turns with its parent Alis toward the player.
        rb.AddForce(transform.forward * 1200);
        BulletAudio.GetComponent<AudioSource>().Play();
        // Damage of 0.01 is applied here on every shot, independent of where the bullet goes.
        Target.GetComponent<playerhealth>().StartCoroutine(Target.GetComponent<playerhealth>().Damage(0.01f));
        PoliceShoot = true;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            Target = obj.gameObject;
            caught = true;
        }
        if (obj.tag == "Car")
        {
            // Touching a Car hides an En enemy but only sets a Boss to idle.
            if (gameObject.transform.parent.tag == "En")
            {
                transform.parent.gameObject.SetActive(false);
            }

            if (gameObject.transform.parent.tag == "Boss")
            {

                gameObject.GetComponentInParent<Animator>().SetBool("Idle", true);

            }

        }
    }
    public void NavStop()
    {
        nav.Stop();
    }

}
