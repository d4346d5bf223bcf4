/*
 * Types a string into a Text one character at a time, then enables the OK button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WriteMyText : MonoBehaviour
{
    public GameObject OkBtn;

    public Text obj;
    public string text;
    public float speed = 2.0f;






    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Uses its parameters, not the fields of the same names. For "Hi" with speed 2, H shows at
    /// once, i at 2 s and the button at 4 s; empty text never shows the button.
    /// </summary>
    public IEnumerator writetheText(Text obj, string text, float speed)
    {

        string gradualText = string.Empty;
        obj.text = "_";
        for (int i = 0; i < text.Length; i++)
        {
                 
            gradualText += text[i];
            obj.text = gradualText;
            yield return new WaitForSeconds(speed);

            if (i == text.Length - 1)
            {
                OkBtn.SetActive(true);
                OkBtn.GetComponent<Button>().interactable = true;
              

            }
        }
        obj.text = text;

    }







}
