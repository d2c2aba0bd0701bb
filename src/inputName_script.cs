using UnityEngine;
using UnityEngine.UI;

public class inputName_script : MonoBehaviour {


	// Use this for initialization
	void Start () {
        Username_field = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
        // Copied every frame so savedNameScript can read the field's current text through the
        // static playerName.
        playerName = Username_field.text + "";
    }

    public static string playerName = string.Empty;

    public Text Username_field;
}
