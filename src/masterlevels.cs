/*
 * Loads the master scene, with no ad or VIP check, when a released tap lands above and to the left
 * of the point object while ButtonActive is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class masterlevels : MonoBehaviour
{
    public GameObject player;
    public GameObject point;
    public GameObject music;
    public bool ButtonActive;

    void Update()
    {
        Vector3 Mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 tapPosition = Camera.main.ScreenToWorldPoint(Mousepos);

        if (Input.GetMouseButtonUp(0))
        {
            if (point.transform.position.y < tapPosition.y)
            {
                if (point.transform.position.x > tapPosition.x)
                {
                    if (ButtonActive == true)
                    {
                        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
                        // Calls ChangeToHard on the music component of the object found by tag in
                        // Start, then records mode 4 before loading SceneMaster.
                        music.GetComponent<music>().ChangeToHard();
                        CurrentScore.CurrentScene = 4;
                        SceneManager.LoadScene("SceneMaster");
                    }
                }
            }
        }
    }

    void Start()
    {
        // Taps do nothing until another component sets ButtonActive to true.
        ButtonActive = false;
        music = GameObject.FindGameObjectWithTag("music");
    }
}
