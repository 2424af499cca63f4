/*
 * Displays the current game's score and holds static game state read and written elsewhere: score
 * counters, milestone flags, a mode flag and sound clips. Awake resets the per-level values on
 * each load, while Start clears the score and milestone flags only when CurrentScene is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class CurrentScore : MonoBehaviour
{

    public AudioClip fire;
    public  AudioClip perfect;

    public static AudioClip Fire;
    public static AudioClip Perfect;

    public static int localScore;  // очки в текущей игре
    public static int localLevelScore;
    public static int combotimes;

    public static bool played50;
    public static bool played25;
    public static bool played100;
    public static bool played150;
    public static bool played200;


    public static bool modeOn;

    public GameObject bonus;
    public static int CurrentScene;
    public int cursc;
    GameObject music;

    TextMeshProUGUI text;


    public static Sprite[] skins;
    public static Color[] colors;


    void Awake()
    {
        cursc = CurrentScene;
        // The inspector clips are copied to statics so other code can play them without a
        // reference to this object.
        Fire = fire;
        Perfect = perfect;
        bonus = GameObject.FindGameObjectWithTag("bonus");
        modeOn = false;
        localLevelScore = 0;
        combotimes = 0;

        text = GetComponent<TextMeshProUGUI>();
        text.text = "0";
    }



    void Start()
    {
        if (CurrentScene == 0)
        {
            localScore = 0;
            played25 = false;
            played50 = false;
            played100 = false;
            played150 = false;
            played200 = false;
        }
    }




    void Update()
    {
        text.text = localScore.ToString();
    }

    /// <summary>
    /// Bonus(5) shows BONUS +5, plays the bonus animation and adds 5 to the stored Coins.
    /// </summary>
    public void Bonus(int value)
    {
        bonus.GetComponent<TextMeshProUGUI>().text = "BONUS +" + value;
        bonus.GetComponent<Animation>().Play("bonus");
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + value);
    }
}
