/*
 * Toggles the saved isMuted flag on tap and shows the matching icon; Start shows the icon for the
 * current saved value.
 */
using UnityEngine;

public class muteMusicScript : MonoBehaviour {
    private Sprite music;
    private Sprite mute;
    
    // Use this for initialization
    void Start () {
        music = Resources.Load<Sprite>("Graphics/vosy_menu_music_icon");
        mute = Resources.Load<Sprite>("Graphics/vosy_menu_mute_icon");

        // An unset key reads as 0, so sound is on until first muted; the wasp and buzz scripts
        // play audio only when this reads 0.
        int isMutedInt = PlayerPrefs.GetInt("isMuted");

        if(isMutedInt == 1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = mute;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = music;
        }

    }
	
	void OnMouseDown()
    {
        int isMutedInt = PlayerPrefs.GetInt("isMuted");

        if (isMutedInt == 1)
        {
            PlayerPrefs.SetInt("isMuted", 0);
            gameObject.GetComponent<SpriteRenderer>().sprite = music;
        }
        else
        {
            PlayerPrefs.SetInt("isMuted", 1);
            gameObject.GetComponent<SpriteRenderer>().sprite = mute;
        }

    }

    // Update is called once per frame
    void Update () {
		
	}
}
