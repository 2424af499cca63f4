/*
 * Opens the hard scene from a released tap above and to the left of the point object, once
 * ButtonActive is true. Update converts the pointer to world coordinates and tests the release
 * twice. Players whose saved VIP string is Bought go straight to SceneHard, while others are shown
 * a rewarded ad, but only when a network is reachable. ShowRewardedAdd freezes the player and
 * pauses the music object that Start found by tag. HandleShowResult then loads the scene after a
 * finished ad, or otherwise restores the player and the music.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class hardlevels : MonoBehaviour
{
    public GameObject player;
    public GameObject point;
    public GameObject music;
    /// <summary>
    /// Start clears this flag and nothing in this class sets it true, so taps are ignored until
    /// another component does.
    /// </summary>
    public bool ButtonActive;

    void Update()
    {
        Vector3 Mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 tapPosition = Camera.main.ScreenToWorldPoint(Mousepos);

        if (Input.GetMouseButtonUp(0))
        {
            // The region test is strict: the tap must be higher than the point and further left
            // than it.
            if (point.transform.position.y < tapPosition.y)
            {
                if (point.transform.position.x > tapPosition.x)
                {
                    if (ButtonActive == true)
                    {
                        // Offline players without VIP get no response to the tap.
                        if (Application.internetReachability != NetworkReachability.NotReachable)
                        {
                            if (PlayerPrefs.GetString("VIP") != "Bought")
                            {
                                ShowRewardedAdd();
                            }
                        }
                    }
                }
            }
        }
        // This block handles VIP buyers. The two blocks never both fire, since one needs VIP not
        // to be Bought and the other needs it to be Bought.
        if (Input.GetMouseButtonUp(0))
        {
            if (point.transform.position.y < tapPosition.y)
            {
                if (point.transform.position.x > tapPosition.x)
                {
                    if (ButtonActive == true)
                    {
                        if (PlayerPrefs.GetString("VIP") == "Bought")
                        {
                            player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
                            // Stores mode 3 in CurrentScore before loading, the same as after a
                            // finished ad.
                            CurrentScore.CurrentScene = 3;
                            SceneManager.LoadScene("SceneHard");
                        }
                    }
                }
            }
        }
    }
 
    void Start()
    {
        ButtonActive = false;
        // Replaces any inspector value with the object tagged music, whose AudioSource the ad
        // handling pauses and plays.
        music = GameObject.FindGameObjectWithTag("music");
    }
    private void ShowRewardedAdd()
    {
        // Freezes the player and pauses music while a ready ad plays. HandleShowResult undoes this
        // or loads the scene.
        if (Advertisement.IsReady())
        {
            player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
            music.GetComponent<AudioSource>().Pause();
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // A finished ad restarts the music and loads SceneHard while the player is still
            // frozen.
            case ShowResult.Finished:
                music.GetComponent<AudioSource>().Play();
                CurrentScore.CurrentScene = 3;
                SceneManager.LoadScene("SceneHard");
                break;
            // Skipping or failing unfreezes the player and resumes the music.
            case ShowResult.Skipped:
                player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                music.GetComponent<AudioSource>().Play();
                break;
            case ShowResult.Failed:
                player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                music.GetComponent<AudioSource>().Play();
                break;
        }

    }
}
