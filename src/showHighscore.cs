using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class showHighscore : MonoBehaviour {

    public Text textView;

    // Use this for initialization
    void Start () {

	}

	// Update is called once per frame
	void Update () {

        // On Android the back button arrives as Escape and returns to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        { 
            SceneManager.LoadScene("menu_scene");

        }

    }
}
