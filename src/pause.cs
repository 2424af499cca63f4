/*
 * Handles the screen-tap pause. When the mouse button is released, the release point in world
 * space is compared with the point object's position. A release above and to the left pauses, but
 * only while ButtonActive is set and the game is running. A release below and to the right
 * resumes, but only while paused. Pausing sets the time scale to 0 and pauses the music, and
 * resuming undoes both. Update still runs at time scale 0, so input keeps working.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class pause : MonoBehaviour
{
    public GameObject taptocont;
    public static bool gamePaused;
    public static bool ButtonActive;
    public GameObject point;
    GameObject music;

    public bool act;
    public bool pas;

    Vector3 pointerPosition;

    // Start is called before the first frame update
    void Start()
    {
        gamePaused = false;
        // Scene 0 starts with the pause button disabled.
        if (CurrentScore.CurrentScene == 0)
            ButtonActive = false;
        else ButtonActive = true;
        music = GameObject.FindGameObjectWithTag("music");
    }

    // Update is called once per frame
    void Update()
    {
        // Public copies of the static flags, refreshed every frame.
        act = ButtonActive;
        pas = gamePaused;
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 position = Camera.main.ScreenToWorldPoint(mousePosition);

        pointerPosition = position;

        if (Input.GetMouseButtonUp(0))
        {
            if(point.transform.position.y < position.y)
            if (point.transform.position.x > position.x && ButtonActive == true && gamePaused == false)
            {
                Pause();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (point.transform.position.y > position.y)
            if (point.transform.position.x < position.x && gamePaused == true)
            {
                Continue();
            }
        }
    }
    /// <summary>
    /// Returns false when the last pointer position was above and left of point, which is the pause
    /// area; otherwise it returns true.
    /// </summary>
    public bool Check()
    {
        if(point.transform.position.y<pointerPosition.y)
            if(point.transform.position.x > pointerPosition.x)
        {
            return false;
        }
        return true;
    }
    void Continue()
    {
        gamePaused = false;
        Time.timeScale = 1;
        taptocont.SetActive(false);

        music.GetComponent<AudioSource>().Play();

    }
    void Pause()
    {
        gamePaused = true;
        Time.timeScale = 0;
        taptocont.SetActive(true);

        music.GetComponent<AudioSource>().Pause();
    }

}
