using UnityEngine;

public class showUsersScoresScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}

    void OnMouseDown()
    {
        // Opens the score list page in the device's browser.
        Application.OpenURL("http://scores.example/Wasps.php");
    }


	// Update is called once per frame
	void Update () {
		
	}
}
