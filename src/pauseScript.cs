/*
 * Tapping pauses wasp movement through the shared isPaused flag and opens a popup to continue or
 * quit; quitting marks the round finished and returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseScript : MonoBehaviour {

    public static bool isPaused = false;

    // Use this for initialization
    void Start () {
		
	}

    void OnMouseDown()
    {
        isPaused = true;

        MNPopup popup = new MNPopup("Hra byla pozastavena", "Chcete pokračovat?");
        popup.AddAction("ukončit hru", () =>
        {
            // Setting gameFinished makes the next game scene's ScoreUpdating.Start reset the score
            // and pause flag.
            ScoreUpdating.gameFinished = true;
            SceneManager.UnloadScene("default_scene");
            SceneManager.LoadScene("menu_scene");
        });
        popup.AddAction("pokračovat", () =>
        {
            isPaused = false;
        });
        popup.AddDismissListener(() =>
        {
            Debug.Log("dismiss listener");
        });
        popup.Show();
    }

    // Update is called once per frame
    void Update () {

        // Each frame picks the white or dark pause icon from the shared background flag.
        Sprite pauseWhite = Resources.Load<Sprite>("Graphics/pause_white");
        Sprite pauseBlack = Resources.Load<Sprite>("Graphics/pause");

        if (getRandomBackground.isDark)
        {
            GetComponent<SpriteRenderer>().sprite = pauseWhite;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = pauseBlack;
        }
        
    }
}
