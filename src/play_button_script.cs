using UnityEngine;
using UnityEngine.SceneManagement;

public class play_button_script : MonoBehaviour {


    // Use this for initialization
    void Start () {
		
	}

    void OnMouseDown() {

        Debug.Log("ahojky");
        // Starts a game. The score resets in ScoreUpdating.Start only after a finished game.
        SceneManager.LoadScene("default_scene");
    }

	// Update is called once per frame
	void Update () {
		
	}
}
