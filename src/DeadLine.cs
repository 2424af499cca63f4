/*
 * Runs one hookable platform. Each frame it finds the player, counts the colliders within Radius
 * of its centre into isTouch, and sets its side force objects. On a click while touched, it spawns
 * a rope prefab aimed at its centre, turns on its point pull and scores the hook. Score, combo,
 * bonus flags and fire mode live in static CurrentScore fields that every platform shares, and
 * CurrentScene picks PlayerScript (scene 0) or newPlayer as the player's script. Start must run
 * before Update, which uses the objects and components it caches.
 */
using System;
using TMPro;
using UnityEngine;

public class DeadLine : MonoBehaviour
{
    /// <summary>
    /// Set every frame by Trigger; true when more than two colliders overlap the circle of Radius
    /// around the centre, and it gates both hooking and the side forces.
    /// </summary>
    public bool isTouch;
    /// <summary>
    /// Caches the tagged scene objects and its own components, starts with no rope and zero pull,
    /// and picks the overlap radius from the object's name. A name with none of Big, Middle or
    /// Small keeps the inspector Radius. A name holding several takes the last match in this order,
    /// so Small wins over Big.
    /// </summary>
    void Start()
    {
        firstcircle = false;
        scoreObject = GameObject.FindGameObjectWithTag("currentScore");
        pauseObject = GameObject.FindGameObjectWithTag("pause");
        point = this.GetComponent<PointEffector2D>();
        sr = this.GetComponent<SpriteRenderer>();
        perfect = GameObject.FindGameObjectWithTag("perfect");
        ropeActive = false;
        // ForceRight starts active and ForceLeft inactive until effectors picks a side from the
        // player's position.
        ForceLeft.SetActive(false);
        ForceRight.SetActive(true);
        if (player == null) { player = GameObject.FindGameObjectWithTag("Player"); }
        // No pull until a hook attaches; Update raises it to 16 on hooking and drops it back to 0
        // on release.
        gameObject.GetComponent<PointEffector2D>().forceMagnitude = 0;
        if (gameObject.name.Contains("Big")) { Radius = 4.2f; }
        if (gameObject.name.Contains("Middle")) { Radius = 2.8f; }
        if (gameObject.name.Contains("Small")) { Radius = 1.7f; }
    }
    /// <summary>
    /// The player lookup repeats each frame because the player may not exist yet at Start. Trigger
    /// runs before effectors so the forces use this frame's isTouch.
    /// </summary>
    void Update()
    {
        if (player == null) { player = GameObject.FindGameObjectWithTag("Player"); }
        Trigger();
        effectors();
        // Every platform instance gets the same click. Where it does not start a rope, because the
        // rope is already active or the platform is not touched, the else branch releases that
        // platform's own rope, so clicks alternate between attaching and letting go.
        if (Input.GetMouseButtonDown(0) && pause.gamePaused == false && pauseObject.GetComponent<pause>().Check() == true)
        {
            if (!ropeActive && isTouch && PlayerScript.gameStarted == true && !Restart.died) //enabling hook and particles
            {
                if (this.gameObject.name.Contains("Rotate")) //stop platform's rotation
                {
                    this.gameObject.GetComponent<RotateUp>().stopped = true;
                }
                // Points are paid only on the first hook of this platform, because the green
                // colour set below marks it as already scored.
                if (sr.color != Color.green)
                {
                    CurrentScore.localScore += 2; //work as += 2 for every point (make shure to use += 2 everywhere else)
                    CurrentScore.localLevelScore += 2; //the same
                }
                this.gameObject.GetComponent<Animation>().Play();
                // Hook holds the live rope instance made from the hook prefab, and its destiny is
                // this platform's centre.
                Hook = Instantiate(hook, this.gameObject.transform.position, Quaternion.identity);
                Hook.GetComponent<RopeScript>().destiny = this.gameObject.transform.position;
                sr.color = Color.green;
                point.forceMagnitude = 16f;
                // countTimes counts hooks on this platform; the perfect check below runs only when
                // it has just become 1 and firstcircle is false.
                countTimes += 1;
                ropeActive = true;
                if (CurrentScore.CurrentScene == 0) { player.GetComponent<PlayerScript>().currentHook = Hook; }
                else { player.GetComponent<newPlayer>().currentHook = Hook; }
                // The player-to-centre distance is tested against a band for each size: Big 2–3,
                // Middle 1.3–2, Small 1.1–1.6. For example, a player 2.5 away from a Big platform
                // scores a perfect: the text shows the current combotimes and then increments it,
                // and the player gets +1 score and +1 to the saved Coins. A player 1.0 away falls
                // to the reset.
                Vector3 distance = this.gameObject.transform.position - player.transform.position; //find distance between the center of the platform and the player
                //playing right sound and open perfect message (if was clicked in center) and give coin
                if (countTimes < 2 && !firstcircle)
                {
                    if (this.gameObject.name.Contains("Big") && distance.magnitude > 2 && distance.magnitude < 3)
                    {
                        player.GetComponent<AudioSource>().clip = CurrentScore.Perfect;
                        player.GetComponent<AudioSource>().Play();
                        perfect.GetComponent<TextMeshProUGUI>().text = "PERFECT X" + CurrentScore.combotimes++;
                        CurrentScore.localScore += 1;
                        CurrentScore.localLevelScore += 1;
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
                        perfect.GetComponent<Animation>().Play("perfect");
                    }
                    else if (this.gameObject.name.Contains("Middle") && distance.magnitude > 1.3f && distance.magnitude < 2)
                    {
                        player.GetComponent<AudioSource>().clip = CurrentScore.Perfect;
                        player.GetComponent<AudioSource>().Play();
                        perfect.GetComponent<TextMeshProUGUI>().text = "PERFECT X" + CurrentScore.combotimes++;
                        CurrentScore.localScore += 1;
                        CurrentScore.localLevelScore += 1;
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
                        perfect.GetComponent<Animation>().Play("perfect");
                    }
                    else if (this.gameObject.name.Contains("Small") && distance.magnitude > 1.1f && distance.magnitude < 1.6f)
                    {
                        player.GetComponent<AudioSource>().clip = CurrentScore.Perfect;
                        player.GetComponent<AudioSource>().Play();
                        perfect.GetComponent<TextMeshProUGUI>().text = "PERFECT X" + CurrentScore.combotimes++;
                        CurrentScore.localScore += 1;
                        CurrentScore.localLevelScore += 1;
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
                        perfect.GetComponent<Animation>().Play("perfect");
                    }
                    else //reset combo
                    {
                        // After a reset to 1, the next perfect reads "PERFECT X1".
                        CurrentScore.combotimes = 1;
                    }
                }
                //play money sound
                if (CurrentScore.localScore >= 25 && CurrentScore.played25 == false) { scoreObject.GetComponent<CurrentScore>().Bonus(2); CurrentScore.played25 = true; }
                // Each threshold pays its Bonus only once, because its played flag is set right
                // after the call; the checks run in rising order of score.
                if (CurrentScore.localScore >= 50 && CurrentScore.played50 == false) { scoreObject.GetComponent<CurrentScore>().Bonus(3); CurrentScore.played50 = true; }
                if (CurrentScore.localScore >= 100 && CurrentScore.played100 == false) { scoreObject.GetComponent<CurrentScore>().Bonus(5); CurrentScore.played100 = true; }
                if (CurrentScore.localScore >= 150 && CurrentScore.played150 == false) { scoreObject.GetComponent<CurrentScore>().Bonus(7); CurrentScore.played150 = true; }
                if (CurrentScore.localScore >= 200 && CurrentScore.played200 == false) { scoreObject.GetComponent<CurrentScore>().Bonus(8); CurrentScore.played200 = true; }
                //play fire mode
                if (CurrentScore.combotimes > 2 && CurrentScore.modeOn == false)
                {
                    player.GetComponent<AudioSource>().clip = CurrentScore.Fire;
                    player.GetComponent<AudioSource>().Play();
                    // Scene 0 drives the player through PlayerScript and every other scene through
                    // newPlayer, the same split used when setting currentHook.
                    if (CurrentScore.CurrentScene == 0)
                    {
                        player.GetComponent<Animation>().Play("playerdeath");
                        player.GetComponent<PlayerScript>().Particle(1);
                        player.GetComponent<PlayerScript>().ColorOn();
                    }
                    else
                    {
                        player.GetComponent<Animation>().Play("playerdeath");
                        player.GetComponent<newPlayer>().Particle(1);
                        player.GetComponent<newPlayer>().ColorOn();
                    }
                    CurrentScore.modeOn = true;
                }
                //stop fire mode
                if (CurrentScore.combotimes <= 2 && CurrentScore.modeOn == true)
                {
                    scoreObject.GetComponent<CurrentScore>().Bonus(3);
                    if (CurrentScore.CurrentScene == 0)
                    {
                        player.GetComponent<PlayerScript>().Particle(2);
                        player.GetComponent<PlayerScript>().ColorOff();
                        player.GetComponent<Animation>().Play("playerRev");
                    }
                    else
                    {
                        player.GetComponent<newPlayer>().ColorOff();
                        player.GetComponent<newPlayer>().Particle(2);
                        player.GetComponent<Animation>().Play("playerRev");
                    }
                    CurrentScore.modeOn = false;
                }
            }
            else
            {
                // Release keeps countTimes and the green colour, so later hooks on this platform
                // earn neither points nor a perfect.
                Destroy(Hook);
                ropeActive = false;
                point.forceMagnitude = 0;
            }
        }
    }
    /// <summary>
    /// Destroyer calls this before removing a platform, so the rope does not outlive it.
    /// </summary>
    public void DestroyHook()
    {
        Destroy(Hook);
    }
    PointEffector2D point;
    public GameObject hook;
    public bool ropeActive;
    /// <summary>
    /// Null until the first hook; replaced on each new hook and destroyed on release.
    /// </summary>
    GameObject Hook;
    GameObject perfect;
    public GameObject player;
    public GameObject ForceRight, ForceLeft;
    /// <summary>
    /// Reset to false in Start; while true it suppresses the perfect check and the combo reset.
    /// </summary>
    public bool firstcircle;
    int countTimes;
    public float Radius;
    SpriteRenderer sr;
    /// <summary>
    /// Copied each frame in effectors from the static flags of the active player script.
    /// </summary>
    public bool reqSpeed;
    public bool overSpeed;
    GameObject scoreObject;
    GameObject pauseObject;
    /// <summary>
    /// When player is null the check is skipped and isTouch keeps its previous value.
    /// OverlapCircleAll returns every collider within Radius, so the test needs more than two, not
    /// just any.
    /// </summary>
    void Trigger()
    {
        if (player != null)
        {
            Collider2D[] touching = Physics2D.OverlapCircleAll(this.transform.position, Radius);
            isTouch = touching.Length > 2; //detect if there is no players in collider
        }
    }
    /// <summary>
    /// Runs only while isTouch. With reqSpeed, it acts only when the player is at or above the
    /// centre's y: a player on the left activates ForceRight, one on the right activates ForceLeft,
    /// and both magnitudes become 18 under overSpeed and 28 otherwise. Without reqSpeed, the side's
    /// effector gets 42. For example, a player at x=3, above a platform at x=5, with reqSpeed and
    /// no overSpeed gets ForceRight at 28. A player below the centre, or at exactly the centre's x,
    /// leaves the last setting in place.
    /// </summary>
    void effectors()
    {
        // Scene 0 reads PlayerScript statics; other scenes read newPlayer.
        if (CurrentScore.CurrentScene == 0)
        {
            reqSpeed = PlayerScript.requiredSpeed;
            overSpeed = PlayerScript.overspeed;
        }
        else
        {
            reqSpeed = newPlayer.requiredSpeed;
            overSpeed = newPlayer.overspeed;
        }
        if (player != null)
        {
            if (player.transform.position.x < gameObject.transform.position.x && isTouch == true) //if the player on the left from the platform and there are no players on platform
            {
                if (reqSpeed) //if help is required
                {
                    if (player.transform.position.y >= this.gameObject.transform.position.y) //if the player is higher than the platform
                    {
                        ForceLeft.SetActive(false); ForceRight.SetActive(true);
                        if (overSpeed) //if player's speed has been exceeded
                        {
                            ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 18;
                            ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 18;
                        }
                        else
                        {
                            ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 28;
                            ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 28;
                        }
                    }
                }
                if (!reqSpeed) //if help is not required
                {
                    if (player.transform.position.x < gameObject.transform.position.x) //if the player on the left from the platform
                    {
                        ForceLeft.SetActive(false); ForceRight.SetActive(true);
                        ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 42;
                    }
                    if (player.transform.position.x > gameObject.transform.position.x) //if the player on the right from the platform
                    {
                        ForceLeft.SetActive(true); ForceRight.SetActive(false);
                        ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 42;
                    }
                }
            }
            if (player.transform.position.x > gameObject.transform.position.x && isTouch == true) //if the player on the right from the platform and there are no players on platform
            {
                if (reqSpeed) //if help is required
                {
                    if (player.transform.position.y >= this.gameObject.transform.position.y) //if the player is higher than the platform
                    {
                        ForceLeft.SetActive(true); ForceRight.SetActive(false);
                        if (overSpeed) //if player's speed has been exceeded
                        {
                            ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 18;
                            ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 18;
                        }
                        else
                        {
                            ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 28;
                            ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 28;
                        }
                    }
                }
                if (!reqSpeed) //if help is not required
                {
                    if (player.transform.position.x < gameObject.transform.position.x) //if the player on the left from the platform
                    {
                        ForceLeft.SetActive(false); ForceRight.SetActive(true);
                        ForceRight.GetComponent<AreaEffector2D>().forceMagnitude = 42;
                    }
                    if (player.transform.position.x > gameObject.transform.position.x) //if the player on the right from the platform
                    {
                        ForceLeft.SetActive(true); ForceRight.SetActive(false);
                        ForceLeft.GetComponent<AreaEffector2D>().forceMagnitude = 42;
                    }
                }
            }
        }
    }
}
