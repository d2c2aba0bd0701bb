using UnityEngine;
using UnityEngine.UI;

public class getSavedName : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Without a saved name, only the prefix is shown.
        string savedName = PlayerPrefs.GetString("playerName");
        Text txt = GetComponent<Text>();
        txt.text = "Hráč: " + savedName;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
