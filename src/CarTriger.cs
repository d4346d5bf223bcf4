using UnityEngine;
using UnityEngine.UI;

public class CarTriger : MonoBehaviour
{
    public GameObject car;

    public GameObject Gangster;

    public float timeStay;

    public Image im;
    public float fill;

    public GameObject cub;

    public GameObject maptarget;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// timeStay adds the vehicle's own time inside and never resets, so the vehicle branch fires
    /// after 4 s of the vehicle's stay.
    /// </summary>
    private void OnTriggerStay(Collider obj)
    {
        if (obj.CompareTag("Vehicle"))
            timeStay += Time.deltaTime;
        fill = 0.002f;
        print("p" + timeStay);



        // Past 4 seconds this runs on every physics step while the vehicle stays, freezing the car
        // and sending the Gangster walking.
        if ((timeStay > 4 && obj.CompareTag("Vehicle")) == true)
        {
            car.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.GetComponent<MeshRenderer>().enabled = false;

            Gangster.GetComponent<Animator>().SetBool("walk",true);
        }

        // When the gangster arrives, the car is released, this trigger is hidden, and the next
        // target and map marker appear.
        if (obj.tag == "Gangster")
        {
            obj.gameObject.SetActive(false);
            car.GetComponent<Rigidbody>().isKinematic = false;
            
            gameObject.SetActive(false);

            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            cub.SetActive(true);
            maptarget.GetComponent<bl_MiniMapItem>().enabled=true;

        }
    }
}
