/*
 * Makes a police officer chase the object tagged MainChar once it enters this trigger, and shoot
 * when in range. Update steers the Police NavMeshAgent toward Target, stopping and playing the
 * shoot animation inside stopping distance. A shot cycle starts only when none is running and the
 * officer's policehealth reports shot as true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Policescript : MonoBehaviour
{

    NavMeshAgent nav;
    Animator anim;
    float distance;
    bool caught;
    public GameObject Target;
    public GameObject MainChar;
    public Transform Lvl3MainChar;
    public GameObject Police;
    public GameObject bullet;
    Rigidbody rb;
    public GameObject PBStartPoint;
    public float speed1;
    bool shooting;
    bool weaponcooled = true;
    AudioSource audiosource;
    public AudioClip shootsound;

    GameObject firedBullet;
    void Start()
    {
        shooting = false;
        nav = Police.GetComponent<NavMeshAgent>();

        audiosource = GetComponent<AudioSource>();
    }

    void Update()
    {

        if (caught)
        {
            distance = Vector3.Distance(transform.position, Target.transform.position);

            Police.transform.LookAt(Lvl3MainChar);
            // Inside range the agent stops; outside it, the agent resumes and the shoot2 animation
            // is cleared.
            if (distance <= nav.stoppingDistance)
            {
               
                nav.Stop();

                Police.GetComponent<Animator>().SetBool("policemove", false);

                // Shoot sets shooting at once, so only one shooting cycle runs at a time.
                if (shooting == false)
                {
                    if (Police.GetComponent<policehealth>().shot == true)
                    {
                        StartCoroutine(Shoot(2));
                    }
                }
            }
            else
            {
                nav.Resume();

                Police.GetComponent<Animator>().SetBool("policemove", true);
                Police.GetComponent<Animator>().SetBool("shoot2", false);
                nav.SetDestination(Target.transform.position);
            }
        }
    }


    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "MainChar")
        {
            Target = obj.gameObject;
            caught = true;
        }
    }

    /// <summary>
    /// Each cycle waits 0.5 seconds before the bullet and the cooldown after it; with the 2 passed
    /// from Update, a new shot can start 2.5 seconds after the last one began.
    /// </summary>
    IEnumerator Shoot(float cooldown)
    {
        shooting = true;
        Police.GetComponent<Animator>().SetBool("shoot2", true);
        yield return new WaitForSeconds(0.5f);


        firedBullet = Instantiate(bullet, PBStartPoint.transform.position, Quaternion.identity);
        firedBullet.SetActive(true);
        audiosource.PlayOneShot(shootsound, 0.7F);
        rb = firedBullet.GetComponent<Rigidbody>();
        // The bullet's speed comes from speed1, applied as a force along this object's forward
        // direction.
        rb.AddForce(transform.forward * speed1);
        yield return new WaitForSeconds(cooldown);
        shooting = false;
    }


}
