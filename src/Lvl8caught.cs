using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lvl8caught : MonoBehaviour
{
    public GameObject Unsuccessful;
    public GameObject MainChar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "MainChar")
        {
            // The character disappears at once. The fail panel appears 3 s later in scaled time,
            // so it waits while timeScale is 0.
            MainChar.SetActive(false);
            StartCoroutine(waiting1());

        }

    }
    public IEnumerator waiting1()
    {
        yield return new WaitForSeconds(3);
        Unsuccessful.SetActive(true);
    }
}
