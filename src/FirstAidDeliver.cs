/*
 * When this carried object touches a "CubeDrop" zone, PickObjects releases it and it settles
 * upright and kinematic. Both objects lose their tags, the zone's minimap marker is removed and
 * the zone is hidden, and Cube_Drop fires. This script then switches itself off, so the drop
 * counts once.
 */
using UnityEngine;
using UnityEngine.Events;

public class FirstAidDeliver : MonoBehaviour
{
    [SerializeField]
    public TriggerEvent Cube_Drop;
    public GameObject PickObjectsObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag == "CubeDrop") {
			PickObjectsObject.GetComponent<PickObjects> ().ObjectsNull();
			this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			// Keeps only the yaw, so the object rests level.
			this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0);
			this.gameObject.tag = "Untagged";
            obj.gameObject.tag = "Untagged";
            obj.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Cube_Drop.Invoke ();
			this.gameObject.GetComponent<FirstAidDeliver> ().enabled = false;
			obj.gameObject.SetActive (false);
		}
	}
	[System.Serializable]
	public class TriggerEvent : UnityEvent { }
}
