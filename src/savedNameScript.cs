/*
 * Validates a player name on tap and, if the server reports it unused, saves it to PlayerPrefs and
 * opens the menu. The name comes from the text field or, when that is empty, from the touch
 * keyboard text; failures set the shared messageError string instead.
 */
using UnityEngine;
using UnityEngine.UI; 
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class savedNameScript : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}

   string inputText = string.Empty;

    public static string messageError = string.Empty;
    void OnMouseDown()
    {
        string textName = inputName_script.playerName;

        if (textName.Equals(string.Empty) && onClickScirpt.inputText.Equals(string.Empty) == false)
        {
            textName = onClickScirpt.inputText;
        }

        // Checks run in order, so a name with a space gets the space error even if it is also too
        // long.
        if (textName.Contains(" "))
        {
            messageError = "Jméno nesmí obsahovat mezery.";
        }
        else if (textName.Length > 20)
        {
            messageError = "Jméno je příliž dlouhé.";
        }
        else if (textName.Equals(string.Empty))
        {
            messageError = "Nezadal/a jste jméno";
        }
        else
        {
            getIfExists(textName);
        }

    }

    // Update is called once per frame
    void Update () {
		
	}

    public void getIfExists(string name)
    {
        string URL = "http://scores.example/checkName.php?name=" + WWW.EscapeURL(name);
        WWW www = new WWW(URL);
        
        StartCoroutine(WaitForRequest(www, name));
    }

    IEnumerator WaitForRequest(WWW www , string name)
    {
        yield return www;

        // The reply is only checked for containing "no"; any other text, including an empty body,
        // counts as a taken name.
        if (www.error == null) {
            string response = www.text;
            
             
            if (response.Contains("no"))
            {
                PlayerPrefs.SetString("playerName", name);
                SceneManager.LoadScene("menu_scene");
            }
            else
            {
                messageError = "Toto jméno již existuje.";
            }
          
            
        }else
        {
            messageError = "Problém s připojením k internetu.";
        }
    }
}
