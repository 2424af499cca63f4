using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;



/// <summary>
/// A rewarded video that unlocks the item in the snap-scroll selection.
/// </summary>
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
            // The selection is recorded at tap time, before the ad starts, because the scroll can
            // still move while the ad runs.
            currentID = snap.GetComponent<SnapScrolling>().selectedPanID;
            music.GetComponent<AudioSource>().Pause();
            ShowingAd();
        }
    }
    void Start()
    {
        music = GameObject.FindGameObjectWithTag("music");

    }
    void ShowingAd()
    {
        if (Advertisement.IsReady())
        {
            string placementId = "rewardedVideo";
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(placementId, options);

        }
    }
    /// <summary>
    /// Only a finished video resumes the music and calls BuyingByAdv. Skipped or failed results
    /// leave the item locked.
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
                    break;
                }
            case ShowResult.Failed:
                {

                    break;
                }
        }
    }
}
