/*
 * Reads the stored total kill count and high score from PlayerPrefs at start and clears the
 * attached Text. With no stored player name it loads the name scene; otherwise it sends name, high
 * score and total in one WWW request, and a coroutine only logs whether that worked. Escape quits
 * the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class allKilledWaspsText : MonoBehaviour
{
    public Text txt;
    void Start()
    {
        int allKilledWasps = 0;
        int mainHighscore = 0;
        try
        {
            allKilledWasps = PlayerPrefs.GetInt("allKilledWasps");
            mainHighscore = PlayerPrefs.GetInt("mainHighscore");
        }
        catch (Exception)
        {
            allKilledWasps = 0;
            mainHighscore = 0;
        }
        // Any Text assigned in the inspector is replaced by this object's own Text component.
        txt = GetComponent<Text>();
        txt.text = string.Empty;

        //!- Predavani dat
        String name;
        name = PlayerPrefs.GetString("playerName");
        if (name == null)
            name = string.Empty;

        // An empty name means none has been entered yet, so the upload is skipped.
        if (name.Equals(string.Empty))
            Application.LoadLevel("name_scene");
        else
            uploadData(name, mainHighscore, allKilledWasps);
        //!-Konec Predavani dat
    }



    /// <summary>
    /// Only the name is URL-escaped; the integers go in as plain digits.
    /// </summary>
    public void uploadData(string nameUpload, int highScoreUpload, int allUpload)
    {
        //!- Uploadovani
        string url = "http://scores.example/update.php?name=" + WWW.EscapeURL(nameUpload) + "&highscore=" + highScoreUpload + "&celkem=" + allUpload;
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        //!-Konec Uploadovani
    }

    /// <summary>
    /// Yields until the request finishes; a null error counts as success.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Debug.Log("Data was uploaded");
        }
        else
        {
            Debug.Log("Internet problem, cannot upload data");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

}
