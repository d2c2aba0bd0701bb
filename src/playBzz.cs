/*
 * On start, plays the attached sound unless muted and fits this object's camera to 16:9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playBzz : MonoBehaviour
{
    void Start()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("isMuted") == 0)
        {
            audioSource.Play();
        }

        setScreenSize.setScreen(gameObject);
 
    }

    // Update is called once per frame
    void Update()
    {

    }
}
