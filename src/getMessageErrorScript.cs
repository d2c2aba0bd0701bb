/*
 * Each frame, shows savedNameScript.messageError in the attached Text; when that is empty, shows a
 * name prompt or the name currently held in onClickScirpt.inputText.
 */
using UnityEngine;
using UnityEngine.UI;


public class getMessageErrorScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        string messageError = savedNameScript.messageError;
        Text txt = GetComponent<Text>();
        txt.text = string.Empty + messageError;

        if (messageError.Equals(string.Empty))
        {
            if (onClickScirpt.inputText.Equals(string.Empty))
            {
                txt.text = "Zadejte hráčské jméno:";
            }
            else
            {
                txt.text = "Jméno k uložení: " + onClickScirpt.inputText;
            }
        }

    }
}
