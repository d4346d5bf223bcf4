using UnityEngine;

public class policehealth : MonoBehaviour
{
    // Whether this police officer may still shoot; Policescript fires only while it is true.
    public bool shot = true;
}
