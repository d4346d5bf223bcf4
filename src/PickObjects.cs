using UnityEngine;
using UnityEngine.UI;

public class PickObjects : MonoBehaviour {
	// The button shown while the player stands at a drop zone.
	public Button BTN;
	// The object being carried, if any.
	public GameObject PickedObject;

	/// <summary>
	/// Lets go of the object being carried.
	/// </summary>
	public void ObjectsNull ()
	{
		PickedObject = null;
	}
}
