/*
 * Unlocks the item on the selected scroll panel by having the player watch a rewarded video. A
 * click with network access reads the selected panel index from SnapScrolling, then shows the ad
 * if one is ready. The music object, found by tag in Start, is paused for the ad and resumed in
 * the result callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;



public class AdPurchaseButton : MonoBehaviour
{
    public GameObject buy;
    public GameObject snap;
    GameObject music;

    public int currentID;

    private void OnMouseUpAsButton()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The index is read at click time, before the ad plays, so it is the panel that was
            // showing when the player tapped.
            currentID = snap.GetComponent<SnapScrolling>().selectedPanID;
            ShowingAd();
        }
    }
    void Start()
    {
        music = GameObject.FindGameObjectWithTag("music");

    }
    void ShowingAd()
    {
        // When no ad is ready, nothing happens and the music keeps playing.
        if (Advertisement.IsReady())
        {
            music.GetComponent<AudioSource>().Pause();
            string placementId = "rewardedVideo";
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(placementId, options);

        }
    }
    /// <summary>
    /// Every result resumes the music. Only a finished video calls BuyingByAdv; skipped or failed
    /// results leave the item locked.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    music.GetComponent<AudioSource>().Play();
                    buy.GetComponent<Buy>().BuyingByAdv();


                    break;
                }

            case ShowResult.Skipped:
                {
                    music.GetComponent<AudioSource>().Play();
                    break;
                }
            case ShowResult.Failed:
                {
                    music.GetComponent<AudioSource>().Play();
                    break;
                }
        }
    }
}
