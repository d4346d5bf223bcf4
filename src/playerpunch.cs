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
            // The hit volume is the enemy's child; only a listed enemy is hit, and it is the one struck.
            if (PlayerFight.GetComponentInChildren<PlayerFight>().Enemies.Contains(obj.transform.parent.gameObject))
            {
                PlayerFight.transform.LookAt(obj.transform);

                obj.transform.parent.GetComponent<Animator>().SetTrigger("HitToBody");
                obj.transform.parent.GetComponent<EnemHealth>().StartCoroutine(obj.transform.parent.GetComponent<EnemHealth>().EnemyDamage(0.05f));
            }
        }
    }
}
