/*
 * Builds a horizontal row of panels from a prefab, lets the user drag it, and eases the row so the
 * panel nearest the centre snaps into place. Awake creates the panels and records, for each one,
 * the content offset that would centre it. FixedUpdate uses those offsets to pick the nearest
 * panel, rescale every panel by its distance, and snap the content once dragging has stopped and
 * the fling has slowed. Five particle clones follow the last five panels in Update, and coroutines
 * started in Start cycle sprites on panels 20 to 24. Unity runs Awake before Start, so the panels
 * exist before the coroutines touch them.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class SnapScrolling : MonoBehaviour
{
    /// <summary>
    /// Copied from panCount1 at every physics step and used as the loop bound in FixedUpdate.
    /// </summary>
    public int panCount;

    [Range(1, 50)]
	[Header("Controllers")] int panCount1 = 25;
	public GameObject partPremium;
	public Sprite[] sprites;



	[Range(0, 200)]
    public int panOffset;							//spacing between each panel
    [Range(0, 20)]
    public float snapSpeed;							//How fast it snaps
    [Range(0, 10)]
    public float scaleOffset;						//How much the panel should scale
	[Range(1, 20)]
	public float scaleSpeed;						//how fast the panel scales

	[Header("Other Objects")]
    public GameObject panPrefabBall;

	GameObject[] balls;

	public GameObject shop;
	public Transform check;
	Transform checkMark;

	public GameObject content;						//references to content with a HORIZONTAL LAYOUT GROUP component
    public ScrollRect scrollRect;
	public GameObject[] instPans;					//Stores the panels
    /// <summary>
    /// panPos[i] holds the anchored x of the content that centres panel i. panPos[0] is never
    /// assigned, so it stays at zero.
    /// </summary>
    Vector2[] panPos, panScale;

	public Sprite[] spritesBalls;
	RectTransform contentRect;						//Content RectTransform ref
    Vector2 contentVector;							//snapped content anchoredPosition
    /// <summary>
    /// Rewritten at every physics step with the index of the panel closest to the current content
    /// position.
    /// </summary>
    public int selectedPanID;
    bool isScrolling;								//If its currently scrolling

	public string example;


	/// <summary>
	/// Particle clones that track the last five panels. Only four of them get a replacement sprite
	/// in Awake, so ball30p keeps the prefab's own sprite.
	/// </summary>
	GameObject ball30p;
	GameObject ball30e;
	GameObject ball30r;
	GameObject ball30m;
	GameObject ball30a;



	public Sprite[] spr1;
	public Sprite[] spr2;
	public Sprite[] spr3;
	public Sprite[] spr4;
	public Sprite[] spr5;

	void Start () 
    {
		

		StartCoroutine(Anim());
		StartCoroutine(Anim4());
		StartCoroutine(Anim3());
		StartCoroutine(Anim2());
		StartCoroutine(Anim5());
    }

    void Awake()
    {
		ball30p = Instantiate(partPremium);
		ball30e = Instantiate(partPremium);
		ball30r = Instantiate(partPremium);
		ball30m = Instantiate(partPremium);
		ball30a = Instantiate(partPremium);

		// Removes the first texture-sheet sprite and adds one from sprites. This needs at least
		// four entries in sprites.
		ball30a.GetComponent<ParticleSystem>().textureSheetAnimation.RemoveSprite(0);
		ball30a.GetComponent<ParticleSystem>().textureSheetAnimation.AddSprite(sprites[0]);
		ball30m.GetComponent<ParticleSystem>().textureSheetAnimation.RemoveSprite(0);
		ball30m.GetComponent<ParticleSystem>().textureSheetAnimation.AddSprite(sprites[1]);
		ball30r.GetComponent<ParticleSystem>().textureSheetAnimation.RemoveSprite(0);
		ball30r.GetComponent<ParticleSystem>().textureSheetAnimation.AddSprite(sprites[2]);
		ball30e.GetComponent<ParticleSystem>().textureSheetAnimation.RemoveSprite(0);
		ball30e.GetComponent<ParticleSystem>().textureSheetAnimation.AddSprite(sprites[3]);




		// The prefab's colour is set before cloning, so every panel made below starts fully
		// transparent, and so does the check mark.
		Color c = new Color(1, 1, 1, 0);
		panPrefabBall.GetComponent<Image>().color = c;
		checkMark = Object.Instantiate(check);
		checkMark.GetComponent<SpriteRenderer> ().color = c;

        contentRect = GetComponent<RectTransform>();
        instPans = new GameObject[panCount1];
		panPos = new Vector2[panCount1];
		panScale = new Vector2[panCount1];


		for (int i = 0; i < panCount1; i++) 
		{
            instPans[i] = Instantiate(panPrefabBall, transform, false);
 
            if (i > 0)
            {
                // Each panel sits 10 + prefab width + panOffset to the right of the previous one
                // and one unit lower in z. For example, with width 100 and panOffset 50 the x
                // positions are 0, 160, 320, and the matching panPos values are 0, -160, -320.
                instPans[i].transform.localPosition = new Vector3(instPans[i - 1].transform.localPosition.x + 10 + panPrefabBall.GetComponent<RectTransform>().sizeDelta.x + panOffset, instPans[i].transform.localPosition.y, instPans[i - 1].transform.localPosition.z - 1);
                // Panel i-1 gets its sprite and name only once panel i exists, so the last panel
                // is finished after the loop.
                instPans[i-1].GetComponent<Image>().sprite = spritesBalls[i - 1];
                instPans[i - 1].name = (i-1).ToString();
                panPos[i] = -instPans[i].transform.localPosition;
            }

        }

       

		instPans[panCount1 - 1].GetComponent<Image>().sprite = spritesBalls[panCount1 - 1];
		instPans[panCount1 - 1].name = (panCount1 - 1).ToString();



		instPans[0].GetComponent<Animation>().Play("panAnim");


    }



    void Update()
    {
		// Each clone copies the x and y of its panel but keeps the prefab's z.
		ball30p.transform.position = new Vector3(instPans[panCount1-1].transform.position.x, instPans[panCount1-1].transform.position.y, partPremium.transform.position.z);
		ball30e.transform.position = new Vector3(instPans[panCount1 - 2].transform.position.x, instPans[panCount1 - 2].transform.position.y, partPremium.transform.position.z);
		ball30r.transform.position = new Vector3(instPans[panCount1 - 3].transform.position.x, instPans[panCount1 - 3].transform.position.y, partPremium.transform.position.z);
		ball30m.transform.position = new Vector3(instPans[panCount1 - 4].transform.position.x, instPans[panCount1 - 4].transform.position.y, partPremium.transform.position.z);
		ball30a.transform.position = new Vector3(instPans[panCount1 - 5].transform.position.x, instPans[panCount1 - 5].transform.position.y, partPremium.transform.position.z);
    }

	/// <summary>
	/// Sets panel a's scale to 1.3 and attaches the check mark 2.5 units right of and below it.
	/// FixedUpdate rewrites every panel's scale at each physics step, so 1.3 only serves as the
	/// starting value it smooths from.
	/// </summary>
	public void PosToTheBall(int a)
	{
		instPans[a].transform.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
		checkMark.SetParent(instPans[a].transform);
		checkMark.position = new UnityEngine.Vector3(instPans[a].transform.position.x + 2.5f, instPans[a].transform.position.y - 2.5f, instPans[a].transform.position.z);
		checkMark.localScale = new UnityEngine.Vector3(75f, 75f, 75f);
	}

	public void CheckAppearing()
	{
		checkMark.GetComponent<Animation>().Play("checkAppearing");
	}

	public void CheckDisAppearing()
	{
		checkMark.GetComponent<Animation>().Play("checkDisAppearing");
		
	}
	public void partPlay()
	{
		
		ball30a.GetComponent<ParticleSystem>().Play();
		ball30m.GetComponent<ParticleSystem>().Play();
		ball30r.GetComponent<ParticleSystem>().Play();
		ball30e.GetComponent<ParticleSystem>().Play();
		ball30p.GetComponent<ParticleSystem>().Play();
	}

	public void partStop()
	{
		ball30a.GetComponent<ParticleSystem>().Stop();
		ball30m.GetComponent<ParticleSystem>().Stop();
		ball30r.GetComponent<ParticleSystem>().Stop();
		ball30e.GetComponent<ParticleSystem>().Stop();
		ball30p.GetComponent<ParticleSystem>().Stop();
	}

	/// <summary>
	/// Loops forever, showing frames 1, 2, 0 of spr4 on panel 23 at 0.1 s each. This overrides the
	/// sprite that Awake gave the panel. Anim3 uses a 0.2 s interval, and Anim5 alternates between
	/// two frames.
	/// </summary>
	IEnumerator Anim()
	{
		while (true)
		{
			instPans[23].GetComponent<Image>().sprite = spr4[1];
			yield return new WaitForSeconds(0.1f);
			instPans[23].GetComponent<Image>().sprite = spr4[2];
			yield return new WaitForSeconds(0.1f);
			instPans[23].GetComponent<Image>().sprite = spr4[0];
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator Anim2()
	{
		while (true)
		{
			instPans[22].GetComponent<Image>().sprite = spr3[1];
			yield return new WaitForSeconds(0.1f);
			instPans[22].GetComponent<Image>().sprite = spr3[2];
			yield return new WaitForSeconds(0.1f);
			instPans[22].GetComponent<Image>().sprite = spr3[0];
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator Anim3()
	{
		while (true)
		{
			instPans[21].GetComponent<Image>().sprite = spr2[1];
			yield return new WaitForSeconds(0.2f);
			instPans[21].GetComponent<Image>().sprite = spr2[2];
			yield return new WaitForSeconds(0.2f);
			instPans[21].GetComponent<Image>().sprite = spr2[0];
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator Anim4()
	{
		while (true)
		{
			instPans[20].GetComponent<Image>().sprite = spr1[1];
			yield return new WaitForSeconds(0.1f);
			instPans[20].GetComponent<Image>().sprite = spr1[2];
			yield return new WaitForSeconds(0.1f);
			instPans[20].GetComponent<Image>().sprite = spr1[0];
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator Anim5()
	{
		while (true)
		{
			instPans[24].GetComponent<Image>().sprite = spr5[1];
			yield return new WaitForSeconds(0.1f);
			instPans[24].GetComponent<Image>().sprite = spr5[0];
			yield return new WaitForSeconds(0.1f);
		}
	}

	void FixedUpdate() 
    {
		panCount = panCount1;

        // panPos[0] is zero and each later value is more negative, so this checks whether the
        // content has passed either end while not being dragged.
        if (contentRect.anchoredPosition.x >= panPos[0].x && !isScrolling || contentRect.anchoredPosition.x <= panPos[panPos.Length - 1].x && !isScrolling) //when it reaches the first and last panel scroll will stop
            scrollRect.inertia = false;

        // The comparison is strict, so when two panels are equally close the one with the lower
        // index wins.
        float nearestPos = float.MaxValue;
        for (int i=0; i < panCount; i++)
        {
            float distance = Mathf.Abs(contentRect.anchoredPosition.x - panPos[i].x);
 
            if(distance < nearestPos)
            {
                nearestPos = distance;
                selectedPanID = i;
            }
            // Worked example: with panOffset 50 and scaleOffset 1, a distance of 100 gives 1/2 =
            // 0.5, and a distance of 0 divides to infinity and clamps to 1. Adding 0.3 makes the
            // target scale fall between 0.8 and 1.3.
            float scale = Mathf.Clamp(1 / (distance / panOffset) * scaleOffset, 0.5f, 1f);
            // Mathf.SmoothStep clamps t to 0..1 and eases from the current scale toward the
            // target. For example, scaleSpeed 10 with a 0.02 s step gives t = 0.2, which moves the
            // scale about 10% of the way each step.
            panScale[i].x = Mathf.SmoothStep(instPans[i].transform.localScale.x, scale+0.3f, scaleSpeed * Time.fixedDeltaTime);
            panScale[i].y = Mathf.SmoothStep(instPans[i].transform.localScale.y, scale+0.3f, scaleSpeed * Time.fixedDeltaTime);
            instPans[i].transform.localScale = panScale[i];
        }
        // Below 400 with no drag, inertia is switched off. While dragging, or above 400, snapping
        // is skipped so the fling can play out. At exactly 400 neither branch applies and the snap
        // still runs.
        float scrollVelocity = Mathf.Abs(scrollRect.velocity.x);
        if (scrollVelocity < 400 && !isScrolling) scrollRect.inertia = false;
        if (isScrolling || scrollVelocity > 400) return;
        // contentVector.y is never assigned, so this step also pins the anchored y at zero.
        contentVector.x= Mathf.SmoothStep(contentRect.anchoredPosition.x, panPos[selectedPanID].x, snapSpeed * Time.fixedDeltaTime);
        contentRect.anchoredPosition= contentVector;
    }


	/// <summary>
	/// Passing true allows inertia again. Passing false only clears the flag, and FixedUpdate later
	/// switches inertia off once the speed falls below 400.
	/// </summary>
	public void Scrolling(bool scroll)
	{
		isScrolling = scroll;
		if (scroll)
			scrollRect.inertia = true;
	}	
}
