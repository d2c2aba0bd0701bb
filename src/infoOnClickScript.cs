/*
 * When tapped, reads the best score and the total of killed wasps saved by the wasp script from
 * PlayerPrefs and shows both in a popup with one close action.
 */
using UnityEngine;

public class infoOnClickScript : MonoBehaviour {


    public string input = string.Empty;

    // Use this for initialization
    void Start () {

	}
	
	void OnMouseDown()
    {
        // GetInt returns 0 for keys not yet saved, so a fresh install shows zeros.
        int allKilledWasps = PlayerPrefs.GetInt("allKilledWasps");
        int highscore = PlayerPrefs.GetInt("mainHighscore");


        string Message1 = "Vaše nejvyšší score je " + highscore + " zabitých vos";
        string Message2 = "Celkově jste přemohl/a " + allKilledWasps + " vos.";


        MNPopup popup = new MNPopup("Info", Message1  + "\n" + Message2);
        popup.AddAction("Zavřít", () =>
        {
            Debug.Log("Ok action callback");
        });
        popup.AddDismissListener(() =>
        {
            Debug.Log("dismiss listener");
        });
        popup.Show();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
