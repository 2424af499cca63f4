/*
 * Drives the player ball. Awake and Start gather scene objects, apply the saved skin and reset
 * shared static flags. Update awards a point every 10 units of x, runs the fall check and
 * publishes speed flags. Hazard triggers or DieFromHaz play the death effects and deactivate the
 * object. Touching a portal sets inPortal, and from then on FixedUpdate pulls the ball toward the
 * portal and loads the next scene once waitScene has finished. Particle, FireOn and FireOff switch
 * the fire and main backgrounds, trail and camera animations together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class newPlayer : MonoBehaviour
{
    private Rigidbody2D rb;
    /// <summary>
    /// Static so other scripts can read it; Update sets it true at a speed of 4 or more and false
    /// below 4.
    /// </summary>
    public static bool requiredSpeed;
    /// <summary>
    /// Static; Update sets it true only when the speed is above 21.
    /// </summary>
    public static bool overspeed;
    public float speed;

    /// <summary>
    /// The currentHook reference is cleared by destroying the hook object on death or when entering
    /// a portal.
    /// </summary>
    public static int playerChoice;

    public GameObject part;
    public GameObject partPlayer;
    public GameObject Trail;
    public GameObject PauseButton;
    public GameObject cam;

    public bool faced;
    public float force;
    public GameObject portal;

    public GameObject[] mainbacks;
    public GameObject[] firebacks;

    public bool reach;
    public bool end;

    public bool check;

    Vector3 deathPosition;
    ParticleSystem deathPart;
    public Vector3 pos;
    public GameObject currentHook;
    bool PortalOn;
    float nextPointX;
    bool sceneOn;
    bool inPortal;
    Collider2D portalCollider;
    GameObject music;


    public void Destroyhook()
        {

            if (currentHook!=null)
            {
                Destroy(currentHook);
            }
        }

    /// <summary>
    /// Becomes true only 1.2 s after the first call of LoadSceneWhenReady; until then, loading is
    /// held back.
    /// </summary>
    IEnumerator waitScene()
    {
        yield return new WaitForSeconds(1.2f);
        sceneOn = true;
    }
        private void OnTriggerEnter2D(Collider2D collision)
    {
        // A hazard kills only while Restart.readytodie is true; otherwise touching it does nothing
        // here.
        if (collision.tag == "Hazard" )
        {

            if (Restart.readytodie==true)
            {

                 

                Destroyhook();
                Restart.DeadByHazard = true;
                deathPosition = transform.position;
                // The particle object is moved to the death spot before it plays, so the burst
                // appears where the ball was.
                part.transform.position = deathPosition;

                deathPart.Play();
                if (CurrentScore.modeOn == true)
                {
                    Particle(2);
                }
                if (portal != null)
                {
                    portal.GetComponent<Animation>().Play("portalFastD");
                }
                Restart.died = true;
                gameObject.SetActive(false);
                
            }


        }
        // Each portal entry raises CurrentScene by one. LoadSceneWhenReady later uses that value
        // to pick the scene, and Start uses it to pick the music.
        if (collision.name.Contains("Portal"))
        {
            Destroyhook();
            CurrentScore.CurrentScene++;
            inPortal = true;
            portalCollider = collision;
        }
        
    }



    /// <summary>
    /// Runs the same death steps as the hazard trigger but skips the readytodie check, so callers
    /// can force a death.
    /// </summary>
    public void DieFromHaz()
    {
        Destroyhook();
        Restart.DeadByHazard = true;
        deathPosition = transform.position;
        part.transform.position = deathPosition;

        deathPart.Play();
        if (CurrentScore.modeOn == true)
        {
            Particle(2);
        }
        if (portal != null)
        {
            portal.GetComponent<Animation>().Play("portalFastD");
        }
        Restart.died = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called on every FixedUpdate after a portal is entered. With gravity at 0, the pull force in
    /// FixedUpdate is the only thing moving the ball. At mass 50 the acceleration is force / 50.
    /// </summary>
    void PullIntoPortal(Collider2D collision)
        {
            LoadSceneWhenReady();
            faced = true;

            pos = collision.transform.position;

            if (!PortalOn)
            startAnim(collision);

            rb.gravityScale = 0;

            rb.mass = 50;
        }

        void LoadSceneWhenReady()
        {
            // Each call starts a new waitScene. The first one to finish sets sceneOn, and the next
            // call then loads the scene.
            StartCoroutine(waitScene());

            // CurrentScene 2 to 5 map to the named levels; any other value, such as 1 or 6, loads
            // "Scene".
            if (sceneOn)
                switch (CurrentScore.CurrentScene)
                {
                    case 2:
                        SceneManager.LoadScene("SceneNormal");
                        break;
                    case 3:
                        SceneManager.LoadScene("SceneHard");
                        break;
                    case 4:
                        SceneManager.LoadScene("SceneMaster");
                        break;
                    case 5:
                        SceneManager.LoadScene("SceneImpossible");
                        break;
                    default:
                        SceneManager.LoadScene("Scene");
                        break;
                }
        }

        void startAnim(Collider2D collision)
        {
            collision.GetComponent<Animation>().Play("portalD");

           
            gameObject.GetComponent<Animation>().Play("playerPD");

            
            // Keeps the portal and player animations from restarting on every physics step.
            PortalOn = true;
        }

            void handleDeathZone()
            {
                if (gameObject != null)
                {
                Vector3 entPos = transform.position;
                // Below y = -3 the fall sequence runs on each frame until EndFall sets end after
                // 0.25 s.
                if (entPos.y < -3 && end == false)
                    {


                    StartCoroutine(EndFall());
                        check = true;



                        if (CurrentScore.modeOn == true)
                        {
                            Particle(2);
                        }

                        gameObject.GetComponent<Animation>().Play("playerD");
                        if (portal != null)
                        {
                        portal.GetComponent<Animation>().Play("portalFastD");
                        }
                    }
                    else
                    {
                        check = false;
                    }

                    // Below y = -10 the fall is treated as a death: Restart.died is set and the
                    // ball is deactivated.
                    if (transform.position.y < -10)
                    {
                        Restart.died = true;
                        gameObject.SetActive(false);
                    }
            }
    }


    private void Start()
    {
        string currentBall = PlayerPrefs.GetString("currentBall");
            int n;


        // If the saved string is missing or not a number, TryParse leaves n at 0, so skin and
        // color index 0 are used.
        int.TryParse(currentBall, out n);
        if (CurrentScore.skins!=null)
        {
            GetComponent<SpriteRenderer>().sprite = CurrentScore.skins[n];
            GetComponent<TrailRenderer>().material.color = CurrentScore.colors[n];
        }
            

        pause.ButtonActive = true;
        PauseButton.GetComponent<Animation>().Play("pausestart");
        

        // Scene 3 is the hard level, so the music object is told to switch tracks.
        if (CurrentScore.CurrentScene == 3)
            this.music.GetComponent<music>().ChangeToHard();


        }
        public void Particle(int a)
    {
        // Only 1 turns fire on; any other value, such as the 2 the death paths pass, turns it off.
        if (a == 1)   
        {
            partPlayer.GetComponent<Animation>().Play("partFire");
            Trail.GetComponent<Animation>().Play("trailOn");
            cam.GetComponent<Animation>().Play("Cam1");
            FireOn();

        }
        else
        {
            partPlayer.GetComponent<Animation>().Play("partFireOff");
            Trail.GetComponent<Animation>().Play("trailOff");
            cam.GetComponent<Animation>().Play("Cam2");
            FireOff();
        }
    }
    public void ColorOn ()
    {

        // SpriteRenderer color multiplies the sprite, so this tints it red. ColorOff's white
        // restores the sprite's own colors.
        Color newColor = new Color(1f, 0.4f, 0.4f);

        GetComponent<SpriteRenderer>().color = newColor;
    }
    public void ColorOff()
    {
        Color newColor = new Color(1f, 1f, 1f);

        GetComponent<SpriteRenderer>().color = newColor;
    }
    IEnumerator EndFall()
    {
        yield return new WaitForSeconds(0.25f);
        end = true;
    }
    void FixedUpdate()
    {
        // Looked up on every physics step and null when no object has the tag, which the death
        // paths check before playing the portal animation.
        portal = GameObject.FindGameObjectWithTag("portal");
        if (inPortal)
        {
            PullIntoPortal(portalCollider);
            if (CurrentScore.modeOn == true)
            {
                partPlayer.GetComponent<Animation>().Play("partFireOff");
                Trail.GetComponent<Animation>().Play("trailOff");
            }
        }


        // The player particles follow the ball in x and y but keep their own z.
        partPlayer.transform.position = new Vector3(transform.position.x, transform.position.y, partPlayer.transform.position.z);
        if (faced==true)
        {
            // Applies a constant-size pull toward the portal center stored in pos, whatever the
            // distance.
            rb.AddForce((pos - transform.position).normalized * force);
        }
    }
    public void FireOff()
        {

            foreach (GameObject go in firebacks)
            {
                go.GetComponent<Animation>().Play("checkDisAppearing");
            }
            foreach (GameObject go in mainbacks)
            {
                go.GetComponent<Animation>().Play("checkAppearing");
            }
        }
        public void FireOn()
        {
            foreach (GameObject go in mainbacks)
            {
                go.GetComponent<Animation>().Play("checkDisAppearing");
            }
            foreach (GameObject go in firebacks)
            {
                go.GetComponent<Animation>().Play("checkAppearing");
            }
        }


        void Awake()
    {
      
            if (PauseButton == null)
            {
                PauseButton = GameObject.FindGameObjectWithTag("pause");
            }

        music = GameObject.FindGameObjectWithTag("music");

        inPortal = false;
        sceneOn = false;
        PortalOn = false;
        PlayerScript.gameStarted = true;
        Restart.died = false;

        // Gathered once here; the FireOn and FireOff loops act only on objects tagged at that
        // moment.
        mainbacks = GameObject.FindGameObjectsWithTag("mainback");

        firebacks = GameObject.FindGameObjectsWithTag("fireback");
        // part must already be assigned, or this call fails before rb is fetched.
        deathPart = part.GetComponent<ParticleSystem>();

        // nextPointX is the x position of the next point; e.g. starting at x = 0, points come at
        // 10, 20, 30.
        nextPointX = transform.position.x;
        rb = GetComponent<Rigidbody2D>();
    }

    void pointup()
    {
        // At most one point per frame: with nextPointX at 10 and x jumping to 25, this frame makes
        // it 20 and the next frame makes it 30.
        nextPointX+=10;
        CurrentScore.localScore++;
        CurrentScore.localLevelScore++;
    }

    void Update()
    { 
            if (transform.position.x > nextPointX)
                pointup();

            handleDeathZone();
        
            speed = rb.velocity.magnitude;
        
            if (rb.velocity.magnitude>21)
            {
                overspeed = true;
            }
            else
                overspeed = false;

            if (rb.velocity.magnitude >= 4)
            {
                requiredSpeed = true;
                reach = true;
            }

            if (rb.velocity.magnitude < 4)
            {
                requiredSpeed = false;
                reach = false;
            }

        
      
    }
}
