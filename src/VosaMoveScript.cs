/*
 * Drives one wasp: it moves left each frame, respawns at the shared start x at a random height
 * when tapped, and ends the round on reaching the left edge after the first point. Tapping plays a
 * sound unless muted, raises the shared score and, at 10 and 100 points, clones the wasp. Ending
 * the round saves stats to PlayerPrefs, sets the shared finished flag and shows a popup to replay
 * or return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class VosaMoveScript : MonoBehaviour
{

    bool zivy = true;
    public static int score = 0;
    float startPositionX;
    float startPositionY;

    object Dialoguer;

    // Use this for initialization
    void Start()
    {

        Debug.Log("Screen Width : " + UnityEngine.Screen.width);
        Debug.Log("Screen Height : " + UnityEngine.Screen.height);

        Vector3 position = transform.position;
        Debug.Log("Screen Height Actual : " + position.y);
        startPositionX = position.x;

        if (ScoreUpdating.startPosition == 0)
        {
            ScoreUpdating.startPosition = startPositionX;
        }

        startPositionY = position.y;

        zivy = true;

    }

    // Update is called once per frame
    void Update()
    {
        // The first wasp to die sets gameFinished, so with several wasps this block runs only once
        // per round.
        if ( !zivy && !ScoreUpdating.gameFinished)
        {
            saveData();

            ScoreUpdating.gameFinished = true;

            MNPopup popup = new MNPopup("Prohrál/a jste. Zabil/a jste " + ScoreUpdating.hlavniScore + " vos.", "Chcete si hru zahrát znovu?");
            popup.AddAction("nechci", () =>
            {
   
                SceneManager.UnloadScene("default_scene");
                SceneManager.LoadScene("menu_scene");

            });
            popup.AddAction("ano, chci", () =>
            {
                SceneManager.UnloadScene("default_scene");
                SceneManager.LoadScene("default_scene");
            });
            popup.AddDismissListener(() =>
            {
                Debug.Log("dismiss listener");
            });
            popup.Show();
        }

        float spriteW = GetComponent<Renderer>().bounds.size.x;

        let();

        // Compares the pivot's screen x with the sprite's world width; before any point is scored
        // the wasp is sent back to the start instead of ending the round.
        if (Camera.main.WorldToScreenPoint(transform.position).x <= spriteW )
        {
            if (ScoreUpdating.hlavniScore == 0)
            {
                repeatFirstWasp();
            }
            else
            {
                Debug.Log("Destroy");
                zivy = false;
            }
        }

    }

    /// <summary>
    /// Keeps the best score and adds this round's score to the running total of killed wasps.
    /// </summary>
    public static void saveData()
    {
        int highscore = ScoreUpdating.hlavniScore;

        int mainHighscore;
        int allKilledWasps;
        try
        {
            mainHighscore = PlayerPrefs.GetInt("mainHighscore");
            allKilledWasps = PlayerPrefs.GetInt("allKilledWasps");
        }
        catch (Exception)
        {
            mainHighscore = 0;
            allKilledWasps = 0;
        }
        

        if (highscore > mainHighscore)
        {
            PlayerPrefs.SetInt("mainHighscore", highscore);
        }

        // Example: stored total 30, round score 7, stored best 5 gives best 7 and total 37.
        PlayerPrefs.SetInt("allKilledWasps", allKilledWasps + highscore);
    }

    
    void OnMouseDown()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("isMuted") == 0)
        {
            audioSource.Play();
        }

        kill();
    }

    public void repeatFirstWasp()
    {
        Vector3 position = transform.position;
        position.x = ScoreUpdating.startPosition;

        // Integer Range excludes the upper bound, and scaling by 4/height with integer division
        // gives a whole height from -4 to 3; e.g. height 1080 and 700 gives 2800/1080 = 2.
        int randomNumber = UnityEngine.Random.Range(-UnityEngine.Screen.height, UnityEngine.Screen.height);

        randomNumber = (randomNumber * 4) / UnityEngine.Screen.height;
        Debug.Log("Random: " + UnityEngine.Screen.height + " / " + randomNumber + " = " + randomNumber);
        position.y = randomNumber ;
        transform.position = position;
    }

    public void kill()
    {
        if (!ScoreUpdating.gameFinished)
        {
            Vector3 position = transform.position;
            position.x = ScoreUpdating.startPosition;

            int randomNumber = UnityEngine.Random.Range(-UnityEngine.Screen.height, UnityEngine.Screen.height);

            randomNumber = (randomNumber * 4) / UnityEngine.Screen.height;
            Debug.Log("Random: " + UnityEngine.Screen.height + " / " + randomNumber + " = " + randomNumber);
            position.y = randomNumber;

            // The score rises before the check below, so the tap that makes it 10 or 100 also
            // duplicates the wasp.
            this.scoreUp();

            transform.position = position;
        }
        if ((ScoreUpdating.hlavniScore == 10 || ScoreUpdating.hlavniScore == 100))
        {
            if (!ScoreUpdating.gameFinished)
            {
                duplicateWasp();
            }
        }


    }

    /*
     Spawns another wasp at the start line
    */
    public void duplicateWasp()
    {
        Vector3 position = transform.position;
        position.x = ScoreUpdating.startPosition;

        int randomNumber = UnityEngine.Random.Range(-UnityEngine.Screen.height, UnityEngine.Screen.height);

        randomNumber = (randomNumber * 4) / UnityEngine.Screen.height;
        position.y = randomNumber;

        // The clone copies this object, so it carries this script and runs its own Start.
        GameObject copy = Instantiate(gameObject, new Vector3(position.x, position.y, -0.12f), Quaternion.identity);
        // This replaces the spawn position, so the clone takes this wasp's z rather than -0.12.
        copy.transform.position = position;
    }

    /*
     Increase score
    */
    public void scoreUp()
    {
        if (!ScoreUpdating.gameFinished)
        {
            ScoreUpdating.hlavniScore++;
        }

    }


    /*
    He moves
    */
    private void let()
    {

        if (pauseScript.isPaused)
        {
            return;
        }

        Vector3 target = transform.position;

        if (zivy)
        {
            // Speed grows with score: 0.38 units per frame at 0 points, 0.40 at 100.
            target.x -= 0.38f + (ScoreUpdating.hlavniScore * 0.0002f);
            transform.position = target;
        }
    }

}
