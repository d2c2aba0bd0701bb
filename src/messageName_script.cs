using UnityEngine;
using UnityEngine.UI;

public class messageName_script : MonoBehaviour {

    public Text message;

    // Use this for initialization
    void Start () {
        // Replaces any Inspector assignment with the Text on this object.
        message = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {

    }
}
