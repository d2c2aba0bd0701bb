/*
 * Shows the shared score in this object's Text every frame and holds the static state the game
 * scripts share: the score, the start x for wasps and the finished flag. Start loads an
 * interstitial ad, clears the score and pause flag if the last round ended, and turns the text
 * white on dark backgrounds. Update shows the ad once after the round ends and goes to the menu on
 * Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class ScoreUpdating : MonoBehaviour {

    public static int hlavniScore = 0;
    public Text txt;
    /// <summary>
    /// Set by the first wasp to start while it is still 0; every respawn and clone uses this x.
    /// </summary>
    public static float startPosition;
    public static bool gameFinished = false;

    private InterstitialAd interstitial;

    private bool adsShowed = false;

    // Use this for initialization
    void Start () {

        

        string adsKey = "<ADMOB_APP_ID>";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(adsKey);

        string adsDisplay = "<ADMOB_INTERSTITIAL_AD_UNIT_ID>";
        
     

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adsDisplay);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        // Statics survive scene loads, so a replay after a lost round is reset here.
        if (gameFinished)
        {
            hlavniScore = 0;
            gameFinished = false;
            pauseScript.isPaused = false;
        }

        if (getRandomBackground.isDark)
        {
            Text thisText = GetComponent<Text>();

            thisText.color = Color.white;
        }

    }

    // Update is called once per frame
    void Update () {
        txt = GetComponent<Text>();
        txt.text = "" + hlavniScore;

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            hlavniScore = 0;
            SceneManager.LoadScene("menu_scene");

        }

        if (gameFinished && !adsShowed)
        {
            adsShowed = true;
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }

    }

}
