using UnityEngine;
using System.Collections;

/// <summary>
/// Puts a full-screen GUITexture on this object, fades it up to opaque and back out, then destroys
/// the object.
/// </summary>
public class PainFade2 : MonoBehaviour
{

    [HideInInspector]
    public GameObject painFadeObj;

    private void Awake()
    {

        painFadeObj = gameObject;
        FadeIn(Color.black, 3);
    }
    public void FadeIn(Color color, float fadeLength)
    {
        Texture2D fadeTexture = new Texture2D(1, 1);
        fadeTexture.SetPixel(0, 0, color);
        fadeTexture.Apply();

        // DoFadeIn runs for the fade length passed in, then DoFade runs for as long again.
        painFadeObj.layer = 14;
        painFadeObj.AddComponent<GUITexture>();
        painFadeObj.transform.position = new Vector3(0.5f, 0.5f, 1000);
        // The coroutine only reads the texture after its first yield, so assigning it on the next
        // line is still in time.
        StartCoroutine(DoFadeIn(fadeLength, true));
        painFadeObj.GetComponent<GUITexture>().texture = fadeTexture;
    }
    IEnumerator DoFade(float fadeLength, bool destroyTexture)
    {
        // start off completely transparent
        Vector4 tempColorVec = GetComponent<GUITexture>().color;
        tempColorVec.w = 0;
        GetComponent<GUITexture>().color = tempColorVec;
        float time = 0.0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;

            // lerp to 0% opacity
            tempColorVec.w = Mathf.InverseLerp(fadeLength, 0, time);
            GetComponent<GUITexture>().color = tempColorVec;

            yield return 0;
        }

        // delete ourselves (so don't have to destory this gameobject from outside code)
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so the component and its texture can still
        // be reached here.
        if (destroyTexture)
            Destroy(GetComponent<GUITexture>().texture);
    }
    IEnumerator DoFadeIn(float fadeLength, bool destroyTexture)
    {
        // start off completely transparent
        Vector4 tempColorVec = GetComponent<GUITexture>().color;
        tempColorVec.w = 0;
        GetComponent<GUITexture>().color = tempColorVec;
        float time = 0.0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;

            // lerp to 100% opacity
            tempColorVec.w = Mathf.InverseLerp(0, fadeLength, time);
            GetComponent<GUITexture>().color = tempColorVec;

            yield return 0;
        }
        // Alpha is snapped back to 0 at the start of DoFade before it ramps down, so the screen
        // flashes clear for one frame.
        StartCoroutine(DoFade(fadeLength, true));
    }

}
