/*
 * Runs the player ball from the start menu through a run to its death or exit through a portal.
 * Releasing a click or touch below Point's height begins a run: the Rigidbody2D turns from
 * kinematic to dynamic after 0.3 s, the menus hide, and the difficulty buttons fade in. Each
 * frame, Update awards a point for every 10 units of x travelled, publishes speed flags in statics
 * and checks whether the ball has fallen too far. Hazards kill the player through the Restart
 * flags. A portal trigger sets inPortal, after which FixedUpdate pulls the body toward the portal
 * until "SceneEasy" loads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using UnityEngine.SceneManagement;



public  class PlayerScript : MonoBehaviour {
	public GameObject Point;
	public static string currentPage = "balls";

	private Rigidbody2D rb;


	public GameObject txt1;
	public GameObject txt2;
	public GameObject currentScore;
	/// <summary>
	/// Shared static flags. Either button flag being true blocks a run from starting in Update, and
	/// Awake resets all three because statics outlive a scene reload.
	/// </summary>
	public static bool AdditionalButtonsAreActive;
	public static bool ShopButtonsAreActive;
	public static bool gameStarted;

	/// <summary>
	/// Recomputed every Update from the body's speed: requiredSpeed is true at 4 or more, and
	/// overspeed is true above 21.
	/// </summary>
	public static bool requiredSpeed;
	public static bool overspeed;

	public GameObject PauseButton;
	/// <summary>
	/// Makes sure the first hardOff call is the only one that enables the pause button and plays
	/// its start animation.
	/// </summary>
	private bool pauseOffActive = false;
	public float speed;
	public static int playerChoice;
	public AudioClip Coin;
	public GameObject[] Menus;
	public GameObject Texts;
	public GameObject part;
	public GameObject test;
	public GameObject currentHook;
	public GameObject partPlayer;
	public GameObject Trail;
	public GameObject C;
	public GameObject cam;
	/// <summary>
	/// Once PullIntoPortal sets this, every FixedUpdate pushes the body toward pos. Only Awake
	/// clears it.
	/// </summary>
	private bool dragging = false;
	public float force;
	public GameObject[] mainbacks;
	public GameObject[] firebacks;
	public bool reach;


	private Buttons BWhite;
	private GameObject[] Menubtns;
	/// <summary>
	/// EndFall sets this 0.3 s after the ball drops below y = -3. Until then, HandleDeathZone
	/// re-enters its fall branch on every frame.
	/// </summary>
	public bool end;
	public bool check;
	public Vector3 pos;
	private ParticleSystem partic;
	private Vector3 partPos;
	private bool sceneReady = false;
	private bool portalOutPlayed = false;
	private bool inPortal = false;
	private Collider2D portalCollider;


	public GameObject portal;

	//Hard Levels button;
	public bool passed;
	/// <summary>
	/// DelayLeft sets this. FixedUpdate starts a DelayLeft on every step once passed is true, so
	/// the first one to finish sets it about 5 s after passed.
	/// </summary>
	public bool left;
	public GameObject hardlevels;
	public GameObject direction;
	public GameObject hard;
	public GameObject anim2;
	public GameObject adv;
	//Master Levels button;
	public GameObject masterlevels;
	public GameObject master;



	/// <summary>
	/// Fully transparent white, used to hide UI. fullcolor is the opaque version, used to show it.
	/// </summary>
	Color blink = new Color (1, 1, 1, 0);
	Color fullcolor = new Color (1, 1, 1, 1);

	/// <summary>
	/// The x position the player must pass to earn the next point. It starts at the spawn x and
	/// moves up 10 after each point.
	/// </summary>
	private float nextPointX;

	public void Destroyhook()
	{
		if (currentHook != null)
		{
			Destroy(currentHook);		
		}
	}
	
	IEnumerator WaitScene()
	{
		yield return new WaitForSeconds(1.2f);
		sceneReady = true;
	}
	
	IEnumerator Delaypassed()
	{
		yield return new WaitForSeconds(2f);
		passed = true;
	}
	
	IEnumerator DelayLeft()
	{
		yield return new WaitForSeconds(5f);
		left = true;
	}
	/// <summary>
	/// A "VIP" pref other than "Bought" shows the hard-levels button with its direction and ad
	/// markers. Otherwise only the master-levels button is shown.
	/// </summary>
	public void hardOn()
	{
		if (PlayerPrefs.GetString("VIP") != "Bought")
		{	
			hardlevels.GetComponent<hardlevels>().ButtonActive = true;
			hardlevels.GetComponent<Image> ().color = fullcolor;
			
			hard.GetComponent<TextMeshProUGUI> ().color = fullcolor;
			hard.GetComponent<Animation> ().Play ();
			direction.GetComponent<SpriteRenderer>().color = fullcolor;
			adv.GetComponent<SpriteRenderer>().color = fullcolor;
			anim2.GetComponent<Animation> ().Play ("Ad");
		}else
		{
			masterlevels.GetComponent<masterlevels>().ButtonActive = true;
			masterlevels.GetComponent<Image> ().color = fullcolor;
			
			master.GetComponent<TextMeshProUGUI> ().color = fullcolor;
			master.GetComponent<Animation> ().Play ();
		}
	}
	/// <summary>
	/// Hides whichever button set hardOn showed, using the same "VIP" check.
	/// </summary>
	public void hardOff()
	{
		if (PlayerPrefs.GetString("VIP") != "Bought")
		{	
			hardlevels.GetComponent<Image> ().color = blink;
			hardlevels.GetComponent<hardlevels>().ButtonActive = false;
			hard.GetComponent<Animation> ().Stop ();
			hard.GetComponent<TextMeshProUGUI> ().color = blink;
			
			direction.GetComponent<SpriteRenderer>().color = blink;
			adv.GetComponent<SpriteRenderer>().color = blink;
			anim2.GetComponent<Animation> ().Stop ();
		}else
		{
			masterlevels.GetComponent<masterlevels>().ButtonActive = false;
			masterlevels.GetComponent<Image> ().color = blink;
			master.GetComponent<Animation> ().Stop ();
			master.GetComponent<TextMeshProUGUI> ().color = blink;
		}
		
		if (pauseOffActive == false)
		{
			pause.ButtonActive = true;
			PauseButton.GetComponent<Animation>().Play("pausestart");
			pauseOffActive = true;
		}
	}

	/// <summary>
	/// The three checks are independent, so one collider could match more than one.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Coin") {
			
			gameObject.GetComponent<AudioSource>().clip = Coin; 
			gameObject.GetComponent<AudioSource>().Play();

		}
		if(other.tag == "Hazard"){
			
			Destroyhook ();
			Restart.DeadByHazard = true;
			// Moves the death particle object to where the player stands, so the burst plays at
			// the spot where the player died.
			partPos = transform.position;
			part.transform.position = partPos;
			partic.Play();
			if(CurrentScore.modeOn){
			// Any argument other than 1 takes the fire-off path.
			Particle (2);
			}

			if(portal != null)
				portal.GetComponent<Animation>().Play("portalFastD");



			Restart.died = true;
			// Deactivating the object stops its Update, FixedUpdate and running coroutines.
			gameObject.SetActive(false);

		}



		if(other.name.Contains("Portal")){

			Destroyhook ();

			CurrentScore.CurrentScene = 1;
			inPortal = true;
			// Keeps the collider so that each FixedUpdate can pass it to PullIntoPortal.
			portalCollider = other;
		}
		
		
		
	}
	/// <summary>
	/// Runs the same death sequence as the Hazard trigger, for callers outside this class.
	/// </summary>
	public void DieFromHaz(){
		
		Destroyhook ();
		
		Restart.DeadByHazard = true;
		
		
		
		if(CurrentScore.modeOn)
		{
			Particle (2);
		}
		partPos = transform.position;
		part.transform.position = partPos;
		partic.Play();
		
		if(portal != null)
			portal.GetComponent<Animation>().Play("portalFastD");
		
		
		
		Restart.died = true;
		gameObject.SetActive(false);
		
		
	}
	/// <summary>
	/// Called on every physics step while inPortal is true. With gravity at zero, only the pull
	/// force changes the velocity. The mass of 50 scales that force down; for example, a force of
	/// 100 gives 2 units/s².
	/// </summary>
	private void PullIntoPortal(Collider2D collision){

		LoadSceneWhenReady();
		dragging = true;
		pos = collision.transform.position;
		if (!portalOutPlayed) {
			PortalOut(collision);
		}

		
		rb.gravityScale = 0.0f;
		rb.mass = 50.0f;
	}

	/// <summary>
	/// Each call starts a new WaitScene. The first one sets sceneReady 1.2 s after the pull began,
	/// and the next call after that loads the scene.
	/// </summary>
	private void LoadSceneWhenReady(){
		StartCoroutine(WaitScene());
		if (sceneReady == true) {
			SceneManager.LoadScene("SceneEasy");
		}
	}

	private void PortalOut(Collider2D collision){
		collision.GetComponent<Animation> ().Play ("portalD");
		gameObject.GetComponent<Animation>().Play("playerPD");
		
		// Keeps the portal and player disappear animations from restarting on every step.
		portalOutPlayed = true;
	}

	void HandleDeathZone(){
		if (gameObject != null) {
			// This local hides the pos field, so the fall check leaves the portal target
			// unchanged.
			Vector3 pos = transform.position;
			if (pos.y < -3 && end == false) {
				StartCoroutine (EndFall ());
				check = true;
				if(CurrentScore.modeOn)
				{
				Particle (2);
				}
				gameObject.GetComponent<Animation>().Play("playerD");

				if (portal != null)
					portal.GetComponent<Animation> ().Play ("portalFastD");
				
			}
			else{
				check = false;
			}

			// Below y = -10, the fall ends the run the same way a hazard does.
			if(transform.position.y < -10){
			Restart.died = true;
			gameObject.SetActive(false);
			}

		}
	}
		

	

	




	
	/// <summary>
	/// An argument of 1 turns the fire trail, camera animation and fire backgrounds on; any other
	/// value turns them off.
	/// </summary>
	public void Particle(int a){
		if (a == 1) {

			partPlayer.GetComponent<Animation> ().Play ("partFire");
			Trail.GetComponent<Animation> ().Play ("trailOn");

			cam.GetComponent<Animation>().Play("Cam1");

			FireOn ();
		} else {
			partPlayer.GetComponent<Animation> ().Play ("partFireOff");
			Trail.GetComponent<Animation> ().Play ("trailOff");


			cam.GetComponent<Animation>().Play("Cam2");
			FireOff();
		}
	}
	/// <summary>
	/// Fades out every object tagged fireback and fades in every object tagged mainback. FireOn
	/// does the reverse.
	/// </summary>
	public void FireOff(){
		foreach (GameObject fireback in firebacks) {
			fireback.GetComponent<Animation>().Play("checkDisAppearing");
		}
		foreach (GameObject mainback in mainbacks) {
			mainback.GetComponent<Animation>().Play("checkAppearing");
		}
	}
		public void FireOn(){
		foreach (GameObject mainback in mainbacks) {
			mainback.GetComponent<Animation>().Play("checkDisAppearing");
		}
		foreach (GameObject fireback in firebacks) {
			fireback.GetComponent<Animation>().Play("checkAppearing");
		}
	}


	/// <summary>
	/// Before the run starts, clicking the player moves it 5 units right. That puts it past
	/// nextPointX, so the next Update awards a point.
	/// </summary>
	void OnMouseUpAsButton(){
		if (!gameStarted) {
			gameObject.transform.position = new Vector3 (gameObject.transform.position.x + 5, gameObject.transform.position.y, gameObject.transform.position.z);
			Texts.SetActive(false);
		}
	}

	/// <summary>
	/// Tints the sprite red, (1, 0.4, 0.4). ColorOff restores plain white.
	/// </summary>
	public void ColorOn(){
		Color newColor = new Color(1f, 0.4f, 0.4f);
		GetComponent< SpriteRenderer >().color = newColor;
	}
	
	public void ColorOff(){
		
		
		Color newColor = new Color(1f, 1f, 1f);
		GetComponent< SpriteRenderer >().color = newColor;
	}
	
	void FixedUpdate(){
		if (passed == true) {

			hardOn ();

			StartCoroutine(DelayLeft());
			if (left == true) {
				hardOff();
			}
		
		}

		// The portal is looked up by tag on every step and is null when none exists, which the
		// null checks on portal allow for.
		portal = GameObject.FindGameObjectWithTag("portal");
		if (inPortal == true) {

			PullIntoPortal(portalCollider);

			if(CurrentScore.modeOn){
			partPlayer.GetComponent<Animation> ().Play ("partFireOff");
			Trail.GetComponent<Animation> ().Play ("trailOff");
			}
		}
		// Keeps the player particle object on the player's x and y while leaving its own z
		// unchanged.
		partPlayer.transform.position = new Vector3 (transform.position.x, transform.position.y, partPlayer.transform.position.z);
		if (dragging == true) {
			// The direction is normalized, so the pull has the same strength at any distance from
			// the portal.
			rb.AddForce ((pos - transform.position).normalized * force);
		}
	}
	
	/// <summary>
	/// Caches the components and tagged objects, clears the portal state and resets the shared
	/// statics before the first frame.
	/// </summary>
	void Awake(){

		if (PauseButton == null) {
			PauseButton = GameObject.FindGameObjectWithTag ("pause");
		}
		inPortal = false;
		dragging = false;
		portalOutPlayed = false;
		CurrentScore.CurrentScene = 0;
		partic = part.GetComponent<ParticleSystem>();
		mainbacks = GameObject.FindGameObjectsWithTag("mainback");
		firebacks = GameObject.FindGameObjectsWithTag("fireback");

		

		nextPointX = transform.position.x;


	Menubtns = GameObject.FindGameObjectsWithTag("MenuButtons");
			rb = GetComponent<Rigidbody2D>();
			// Kinematic holds the ball still on the menu until Delay makes it dynamic.
			rb.bodyType = RigidbodyType2D.Kinematic;

		AdditionalButtonsAreActive = false;
		ShopButtonsAreActive = false;

		if (gameStarted == true) {
			gameStarted = false;
		}




	}
/// <summary>
/// For example, from a spawn x of 0: passing 0 gives a point and sets the threshold to 10; passing
/// 10 moves it to 20.
/// </summary>
void PointUp(){

		nextPointX += 10;
		CurrentScore.localScore++;
		CurrentScore.localLevelScore++;

	}
	
	void Update(){

		if (!gameStarted) {
			// Replays the idle scale animation on every frame while waiting for a run to start.
			gameObject.GetComponent<Animation>().Play("playerScale");
			C.GetComponent<Animation>().Play();

		}



		if (transform.position.x > nextPointX) {
			PointUp ();
		}


		HandleDeathZone ();

	Vector3 clic;
			clic = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 TouchScreen = Camera.main.ScreenToWorldPoint (clic);

		
		if (Input.GetMouseButtonUp (0)) {
			// A release counts as a start only if it lands below Point's height while no overlay
			// buttons are active.
			if (Point.transform.position.y > TouchScreen.y && gameStarted == false && AdditionalButtonsAreActive == false && ShopButtonsAreActive == false) {
				test.GetComponent<ParticleSystem>().Stop();
				// Chooses the intro text animations by exact screen width. Any other width uses
				// the default pair.
				if (Screen.width == 2048 || Screen.width == 2224 || Screen.width == 1024 || Screen.width == 2732) {
					txt1.GetComponent<Animation>().Play("BeginningText2");
					txt2.GetComponent<Animation>().Play("BeginTutorial2");
				} 
				else if(Screen.width == 2688 || Screen.width == 1792 || Screen.width == 2436) {
					txt1.GetComponent<Animation>().Play("BeginningText3");
					txt2.GetComponent<Animation>().Play("BeginTutorial3");
				}
				else {
					txt1.GetComponent<Animation>().Play("BeginningText");
					txt2.GetComponent<Animation>().Play("BeginTutorial");
				}
				for (int i = 0; i < Menubtns.Length; i++) {
					Menubtns[i].GetComponent<Animation>().Play("DisAppearing");
				}

				currentScore.GetComponent<Animation>().Play("StartScore");
				// Physics begins at 0.3 s, the menus hide at 0.5 s, and passed becomes true at 2
				// s.
				StartCoroutine(Delay());
				StartCoroutine(HideMenus());
				StartCoroutine(Delaypassed());
			}
		}

		speed = rb.velocity.magnitude;
		// These boundaries are exact: a speed of exactly 21 is not overspeed, and exactly 4 counts
		// as required speed.
		if (rb.velocity.magnitude > 21f) {
			overspeed = true;
		}else{
			overspeed = false;
		}
		if (rb.velocity.magnitude >= 4.0f) {
			requiredSpeed = true;
			reach = true;
		} if (rb.velocity.magnitude < 4.0f) {
			requiredSpeed = false;
			reach = false;
		}
	}
	
	/// <summary>
	/// Starts the run after a short pause by turning on physics and setting gameStarted.
	/// </summary>
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(0.3f);

		gameStarted = true;
		rb.bodyType = RigidbodyType2D.Dynamic;
	}

	/// <summary>
	/// Deactivates every menu in Menus once their disappear animations have had time to play.
	/// </summary>
	IEnumerator HideMenus()
	{
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < Menus.Length; i++) {
			Menus [i].SetActive (false);
		}
	}

	IEnumerator EndFall()
	{
		yield return new WaitForSeconds(0.3f);

		end = true;
	}


}
