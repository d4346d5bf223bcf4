/*
 * Makes the Alis enemy chase Target after the player enters this trigger, and halts it when the
 * enemy or the player dies. A Player-tagged collider sets caught and the Punch flag. Update then
 * turns Alis toward Target and either idles within the agent's stopping distance or walks and
 * re-paths to Target. NavStop is called once when playerhealth reports PlayerDied; it clears
 * caught and NotDead, so later frames take the stop branch. A Bomb-tagged collider empties the
 * parent EnemHealth bar and starts its EnemyDamage coroutine.
 */
using UnityEngine;
using UnityEngine.AI;

public class AlisLvl3Script : MonoBehaviour
{
    private NavMeshAgent nav;
    private Animator anim;

    float distance;

    public bool caught = false;
    public GameObject Target;
    public bool NotDead = true;

    public Transform Lvl3MainChar;
    public GameObject Alis;

    float maxvalue = 1;

    bool StopOnDeath = true;
    // Start is called before the first frame update
    void Start()
    {
        // The agent comes from Alis, not from this object, so Alis must be assigned before Start
        // runs.
        nav = Alis.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if(caught == true && NotDead==true)
        {
            distance = Vector3.Distance(transform.position, Target.transform.position);

            // Keeping Alis's own height makes LookAt turn it only around the vertical axis.
            Vector3 targetPos = new Vector3(Target.transform.position.x, Alis.transform.position.y, Target.transform.position.z);
            Alis.transform.LookAt(targetPos);

            if (distance <= nav.stoppingDistance)
            {
                Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
            }
            else
            {
                Alis.GetComponent<Animator>().SetBool("EnemyMove", true);
                nav.SetDestination(Target.transform.position);
            }
        }
        else if(NotDead==false)
        {
            caught = false;
            nav.Stop();
        }



        // StopOnDeath makes NavStop run only once after the player dies.
        if (Lvl3MainChar.gameObject.GetComponent<playerhealth>() != null )
        {
            if(Lvl3MainChar.gameObject.GetComponent<playerhealth>().PlayerDied == true && StopOnDeath == true)
            {
                StopOnDeath = false;
                NavStop();
            }
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            Alis.GetComponent<Animator>().SetBool("Punch", true);
            caught = true;


        }

        if(obj.tag == "Bomb")
        {
            gameObject.GetComponentInParent<EnemHealth>().EnemyHealthIm.fillAmount = 0;
            gameObject.GetComponentInParent<EnemHealth>().StartCoroutine("EnemyDamage", 0);
        }
    }

    public void NavStop()
    {
        caught = false;
        NotDead = false;
        nav.Stop();
    }

    public void CaughtTrue()
    {
        caught = true;
    }
}
