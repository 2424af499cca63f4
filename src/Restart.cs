/*
 * Shows the death screen and restarts the level. Static flags are shared with other scripts: died
 * and DeadByHazard, endedDie, AnimPlayed, readytodie, and Resume.usedrevive. Update polls died
 * every frame. A hazard death waits half a second, via Wait setting endedDie, before die runs;
 * other deaths call die at once. die plays the death-screen animations once, latched by
 * AnimPlayed. Clicking reloads the scene, and after enough restarts a non-VIP player with a score
 * of at least 20 sees an ad first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Restart : MonoBehaviour
{
    public GameObject Cam;
    public GameObject score;
    public GameObject BLUR;
    public GameObject Revive;
    public GameObject scoreIMG;
    private GameObject player;
    public GameObject circ;
    public GameObject music;
    /// <summary>
    /// These statics outlive scene loads, so Awake sets them back to their starting values on each
    /// load.
    /// </summary>
    public static bool DeadByHazard;
    public static bool endedDie;
    public static bool died;
    public bool played;
    public bool de;
    public static bool AnimPlayed;
    public static bool readytodie;
    /// <summary>
    /// Awake never resets this, so it keeps counting restarts across scene reloads for the whole
    /// session.
    /// </summary>
    private static int restartCount;

    private void Awake()
    {
        readytodie = true;
        played = false;
        AnimPlayed = false;
        endedDie = false;
        DeadByHazard = false;
        died = false;
        music = GameObject.FindGameObjectWithTag("music");
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }
    /// <summary>
    /// Started from Update while a hazard death is pending; endedDie lets die run only half a
    /// second later.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        endedDie = true;
    }
    private void OnMouseUpAsButton()
    {
        // Gets here only once restartCount has reached 3, so with 0, 1 and 2 the counter just
        // increments. VIP players still reload here but restartCount is not reset, so they never
        // count up again.
        if (restartCount >= 3 && CurrentScore.localScore >= 20)
        {
            if (PlayerPrefs.GetString("VIP") == "Bought")
            {
                backToStart();
            }
            else
            {
                restartCount = 0;
                ShowRewardedVideo();
            }
        }
        else
        {
            restartCount++;
            backToStart();
        }
    }
    void ShowRewardedVideo()
    {



        // If no ad is ready nothing happens, and the player must tap again; restartCount is already
        // 0, so that tap reloads the scene.
        if (Advertisement.IsReady())
        {
            // The "video" placement reloads the scene for every result, so the ad only delays the
            // restart.
            Advertisement.Show("video", new ShowOptions()
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Failed:
                            backToStart();
                            break;
                        case ShowResult.Skipped:
                            backToStart();
                            break;
                        case ShowResult.Finished:
                            backToStart();
                            break;
                    }
                }
            });
        }
    }
    /// <summary>
    /// Calls ChangeBack on the music object, then reloads "Scene"; the reload reruns Awake, which
    /// clears the static flags.
    /// </summary>
    void backToStart() {
        music.GetComponent<music>().ChangeBack();
        SceneManager.LoadScene("Scene");
    }
    // Update is called once per frame
    void Update()
    {

        // After a revive, readytodie is set back to true two seconds later.
        if (Resume.usedrevive)
        {

            StartCoroutine(ResetReadyToDie());
        }
        de = died;
        if (died == true)
        {
            // died stays true until a revive clears it, so Update keeps calling until die has run;
            // die itself does its work once thanks to AnimPlayed.
            if (DeadByHazard == true)
            {
                StartCoroutine(Wait());
                if (endedDie == true)
                {
                    die();
                }
            }
            else
                die();


        }


    }
    IEnumerator ResetReadyToDie()
    {
        yield return new WaitForSeconds(2f);
        readytodie = true;
    }
    /// <summary>
    /// Runs its body once per death because AnimPlayed latches; Resume.revive clears AnimPlayed so
    /// a later death can show the screen again.
    /// </summary>
    void die()
    {
        if (!AnimPlayed)
        {
            // The pause button and readytodie stay off while the death screen is up.
            pause.ButtonActive = false;
            readytodie = false;
            DeadByHazard = false;
            endedDie = false;


            played = true;
            score.GetComponent<Animation>().Play("StartScore");
            scoreIMG.GetComponent<Animation>().Play("checkAppearing");
            gameObject.GetComponent<Animation>().Play("Restart");
            CurrentScore.modeOn = false;
            // The revive button only animates in if no revive has been used since this scene
            // loaded, so a scene allows one revive.
            if (!Resume.usedrevive)
                Revive.GetComponent<Animation>().Play("Revive");
            BLUR.GetComponent<Animation>().Play("blurDF");
            // Moves the player to y = 12 while keeping its x and z.
            player.transform.position = new Vector3(player.transform.position.x, 12f, player.transform.position.z);
            AnimPlayed = true;
        }

    }
}
