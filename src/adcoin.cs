using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


/// <summary>
/// A rewarded video that adds coins.
/// </summary>
public class adcoin : MonoBehaviour
{
    public GameObject part;
    GameObject music;
    private void OnMouseUpAsButton()
    {
        // Nothing happens without a network connection. Otherwise the music is paused while a
        // ready ad plays.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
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
            music.GetComponent<AudioSource>().Pause();
            string placementId = "rewardedVideo";
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(placementId, options);

        }
    }

    /// <summary>
    /// Every result resumes the music. Only a finished video pays out; skipped or failed results
    /// grant nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    music.GetComponent<AudioSource>().Play();
                    // GetInt returns 0 for a missing key, so the first reward stores 50. A balance
                    // of 120 becomes 170.
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50);

                    part.GetComponent<ParticleSystem>().Play();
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
