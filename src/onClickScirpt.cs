using UnityEngine;

public class onClickScirpt : MonoBehaviour {


    private TouchScreenKeyboard keyboard;
    public static string inputText = string.Empty;


	// Use this for initialization
	void Start () {
        keyboard = TouchScreenKeyboard.Open(inputText);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnGUI()
    {
        // When the keyboard is open, update the text variable
        if (keyboard != null)
        {
            // Copied on every GUI event so savedNameScript can use this text when the name field
            // is empty.
            inputText = keyboard.text;
        }


    }

    void OnMouseDown()
    {
        keyboard = TouchScreenKeyboard.Open(inputText);
    }
}
