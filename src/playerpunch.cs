using UnityEngine;

public class playerpunch : MonoBehaviour
{
    public GameObject PlayerFight;
    
    
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider obj) {
        if (obj.tag == "En" || obj.tag == "Police" || obj.tag == "Boss")
        {
            // An empty list skips the hit, so Enemies[0] is never read out of range.
            if (PlayerFight.GetComponentInChildren<PlayerFight>().Enemies.Count != 0)
            {
                PlayerFight.transform.LookAt(obj.transform);

                // The reaction and damage go to Enemies[0], not to the collider that entered.
                PlayerFight.GetComponent<PlayerFight>().Enemies[0].GetComponent<Animator>().SetTrigger("HitToBody");
                PlayerFight.GetComponent<PlayerFight>().Enemies[0].GetComponent<EnemHealth>().StartCoroutine(PlayerFight.GetComponent<PlayerFight>().Enemies[0].GetComponent<EnemHealth>().EnemyDamage(0.05f));
            }
        }
    }
}
