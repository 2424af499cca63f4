/*
 * Revives the player from the death screen. VIP players revive at once; others need a network
 * connection and a finished rewarded ad. revive clears the player's end flag, plays a portal
 * animation if present, and places the player above the nearest object tagged "Finish". It then
 * reverses the death-screen animations and hides this button. usedrevive and Restart.AnimPlayed
 * are how this script tells Restart that a revive has happened.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class Resume : MonoBehaviour
{
    public GameObject[] Zones;
    public GameObject restart;
    public GameObject BLUR;
    public GameObject ScoreT;
    public GameObject ScoreTIMG;
    public GameObject player;
    public GameObject adv;
    public GameObject trail;
    public GameObject circ;
    public GameObject portal;
    public GameObject music;
    GameObject nearestZone;
    Vector3 v;
    /// <summary>
    /// Start sets this false on each scene load; Restart reads it to hide the revive button and to
    /// reset readytodie.
    /// </summary>
    public static bool usedrevive;

    // Start is called before the first frame update
    void Start()
    {
        music = GameObject.FindGameObjectWithTag("music");
        usedrevive = false;
        Zones = GameObject.FindGameObjectsWithTag("Finish");
    }
    void MoveToNearestZone()
    {
        // Must be cleared before revive resets Restart.AnimPlayed, or Restart.Update would call
        // die and replay the death screen.
        Restart.died = false;
        Zones = GameObject.FindGameObjectsWithTag("Finish");
        float dist = Mathf.Infinity;
        Vector3 pos = player.transform.position;

        // Compares squared distances, so no square root is taken; the order matches real distance.
        // With no Finish objects, nearestZone stays null or stale and placing the player
        // above it fails.
        foreach (GameObject z in Zones)
        {
            Vector3 diff = z.transform.position - pos;
            float currentDist = diff.sqrMagnitude;
            if (currentDist < dist)
            {
                nearestZone = z;
                dist = currentDist;
            }
        }
        
            player.SetActive(true);
            Color color = new Color(1f, 1f, 1f, 1f);
            CurrentScore.modeOn = false;
            player.GetComponent<SpriteRenderer>().color = color;
            // Stops and clears the separate trail object's trail, and turns on the player's own
            // trail with a half-second length.
            trail.GetComponent<TrailRenderer>().time = 0f;
            trail.GetComponent<TrailRenderer>().emitting = false;

            player.GetComponent<TrailRenderer>().time = 0.5f;
            player.GetComponent<TrailRenderer>().emitting = true;

        nearestZone.GetComponent<DeadLine>().firstcircle = true;
            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            // Example: for a zone at (10, 3), x is drawn between 8 and 9, y is 8, and z is fixed
            // at -1.3.
            player.transform.position = new Vector3(UnityEngine.Random.Range(nearestZone.transform.position.x - 2f, nearestZone.transform.position.x - 1f), nearestZone.transform.position.y + 5f, -1.3f);
            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            CurrentScore.combotimes = 1;
        
    }
    private void OnMouseUpAsButton()
    {

        // With no VIP flag and no network connection, the click does nothing.
        if (PlayerPrefs.GetString("VIP") == "Bought")
        {
            revive();
        }
        else if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ShowRewardedVideo();
        }
    }
    void ShowRewardedVideo()
    {



        if (Advertisement.IsReady())
        {
            // Music is paused for the ad, and the callback starts it again for every result.
            music.GetComponent<AudioSource>().Pause();
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = result =>
                {
                    // Only a finished ad revives; failed or skipped resumes the music and leaves
                    // the death screen up.
                    switch (result)
                    {
                        case ShowResult.Failed:
                            music.GetComponent<AudioSource>().Play();
                            break;
                        case ShowResult.Skipped:
                            music.GetComponent<AudioSource>().Play();
                            break;
                        case ShowResult.Finished:
                            music.GetComponent<AudioSource>().Play();
                            revive();
                            break;
                    }
                }
            });
        }
    }
    /// <summary>
    /// Reached directly for VIP players or from a finished ad.
    /// </summary>
    void revive()
    {
        usedrevive = true;
        pause.ButtonActive = true;
        music.GetComponent<AudioSource>().Play();

        // Scene 0 uses PlayerScript and other scenes use newPlayer; the end flag is cleared on
        // whichever the current scene has.
        if (CurrentScore.CurrentScene == 0)
            player.GetComponent<PlayerScript>().end = false;
        else
            player.GetComponent<newPlayer>().end = false;

        portal = GameObject.FindGameObjectWithTag("portal");
        if (portal != null)
            portal.GetComponent<Animation>().Play();

        MoveToNearestZone();

        // These play the reverse of the animations Restart.die started; clearing AnimPlayed lets
        // die show the screen on a later death.
        ScoreT.GetComponent<Animation>().Play("ScoreDis");
        ScoreTIMG.GetComponent<Animation>().Play("checkDisAppearing");
        restart.GetComponent<Animation>().Play("Close");
        Restart.AnimPlayed = false;
        BLUR.GetComponent<Animation>().Play("blurUF");

        CurrentScore.combotimes = 1;
        // Hides this revive button itself.
        gameObject.SetActive(false);
    }
}
