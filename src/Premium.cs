/*
 * Drives a premium offer overlay. Unless the "VIP" preference is "Bought", it loops sprite frames
 * on five icons and plays its own idle clip; otherwise it hides itself and the test particle
 * object. A click opens the overlay through On, which claims the shared PlayerScript flag, blurs
 * the background and starts staggered entrance animations and particles. Off releases the flag and
 * plays the matching exit clips, so anything added to On usually needs a counterpart in Off.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Premium:MonoBehaviour
{

	public GameObject BuyingPage;
	public GameObject BLUR;
	public GameObject G20, G21, G22, G23, G24;
	public GameObject Text;
	public GameObject Cancel;
	public GameObject BuyButton;
	public GameObject pack1, pack2, pack3;
	public GameObject test;
	public GameObject partVIP,partNOADS,partSKINS,partLEVELS;
	public GameObject master,imp;
	public Sprite[] spr1;
	public Sprite[] spr2;
	public Sprite[] spr3;
	public Sprite[] spr4;
	public Sprite[] spr5;

	private void Start()
	{
		// Any value other than exactly "Bought", including a missing key, counts as not purchased.
		if(PlayerPrefs.GetString("VIP")!="Bought")
		{

			StartCoroutine(G23play());
			StartCoroutine(G20play());
			StartCoroutine(G21play());
			StartCoroutine(G22play());
			StartCoroutine(G24play());
			gameObject.GetComponent<Animation>().Play("premium");


		}
		else
		{
			test.SetActive(false);
			// Once this object is inactive it gets no clicks, so On cannot be reached through
			// OnMouseUpAsButton.
			gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// Staggers the three packs by 0.1 s: pack1 starts at 0 s, pack2 at 0.1 s and pack3 at 0.2 s.
	/// </summary>
	IEnumerator pack()
	{
		pack1.GetComponent<Animation>().Play("packA");
		yield return new WaitForSeconds(0.1f);
		pack2.GetComponent<Animation>().Play("packA");
		yield return new WaitForSeconds(0.1f);
		pack3.GetComponent<Animation>().Play("packA");

	}

	/// <summary>
	/// Both score objects play the shared entrance clip first, then after 0.3 s each switches to
	/// its own level clip.
	/// </summary>
	IEnumerator ScoreAppearing()
	{
		master.GetComponent<Animation>().Play("StartScore");
		imp.GetComponent<Animation>().Play("StartScore");
		yield return new WaitForSeconds(0.3f);
		master.GetComponent<Animation>().Play("MasterLevel");
		imp.GetComponent<Animation>().Play("ImpossibleLevel");
	}

	IEnumerator Appearing()
	{
		// Holds the five icons back 0.2 s behind the blur and packs that On has already started.
		yield return new WaitForSeconds(0.2f);
		G20.GetComponent<Animation>().Play("ballsAppearing");
		G21.GetComponent<Animation>().Play("ballsAppearing");
		G22.GetComponent<Animation>().Play("ballsAppearing");
		G23.GetComponent<Animation>().Play("ballsAppearing");
		G24.GetComponent<Animation>().Play("ballsAppearing");
	}

	void OnMouseUpAsButton()
	{
		// A click cannot open this overlay while either the additional-buttons flag or the shop
		// flag is set.
		if (PlayerScript.AdditionalButtonsAreActive == false && PlayerScript.ShopButtonsAreActive == false)
		{
			On();
		}

	}

	IEnumerator DownAlways()
	{
		BuyButton.GetComponent<Animation>().Play("Appearing");
		// After 0.44 s, "BOAlways" replaces the entrance clip on the buy button.
		yield return new WaitForSeconds(0.44f);
		BuyButton.GetComponent<Animation>().Play("BOAlways");
	}

	public void On()
	{
		// Off is the only code in this file that clears this flag. Until it runs, every button
		// here that checks the flag ignores clicks.
		PlayerScript.AdditionalButtonsAreActive = true;

		test.GetComponent<ParticleSystem>().Stop();

		BLUR.GetComponent<Animation>().Play("blurDOWN");
		StartCoroutine(pack());
		StartCoroutine(Appearing());
		partVIP.GetComponent<ParticleSystem>().Play();
		StartCoroutine(ScoreAppearing());
		Text.GetComponent<Animation>().Play("StartScore");
		partNOADS.GetComponent<ParticleSystem>().Play();
		partSKINS.GetComponent<ParticleSystem>().Play();
		partLEVELS.GetComponent<ParticleSystem>().Play();
		Cancel.GetComponent<Animation>().Play("Appearing");
		StartCoroutine(DownAlways());

	}

	/// <summary>
	/// Loops forever, showing frames 1, 2 and 0 at 0.1 s each (a 0.3 s cycle), so spr1 needs at
	/// least three sprites. The loop stops only when the object is disabled or destroyed.
	/// </summary>
	IEnumerator G20play()
	{
		while (true)
		{
			G20.GetComponent<UnityEngine.UI.Image>().sprite = spr1[1];
			yield return new WaitForSeconds(0.1f);
			G20.GetComponent<UnityEngine.UI.Image>().sprite = spr1[2];
			yield return new WaitForSeconds(0.1f);
			G20.GetComponent<UnityEngine.UI.Image>().sprite = spr1[0];
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator G21play()
	{
		while (true)
		{
			G21.GetComponent<UnityEngine.UI.Image>().sprite = spr2[1];
			// G21 waits 0.2 s per frame, giving a 0.6 s cycle, twice as long as the other icons.
			yield return new WaitForSeconds(0.2f);
			G21.GetComponent<UnityEngine.UI.Image>().sprite = spr2[2];
			yield return new WaitForSeconds(0.2f);
			G21.GetComponent<UnityEngine.UI.Image>().sprite = spr2[0];
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator G22play()
	{
		while (true)
		{
			G22.GetComponent<UnityEngine.UI.Image>().sprite = spr3[1];
			yield return new WaitForSeconds(0.1f);
			G22.GetComponent<UnityEngine.UI.Image>().sprite = spr3[2];
			yield return new WaitForSeconds(0.1f);
			G22.GetComponent<UnityEngine.UI.Image>().sprite = spr3[0];
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator G23play()
	{
		while (true)
		{
			G23.GetComponent<UnityEngine.UI.Image>().sprite = spr4[1];
			yield return new WaitForSeconds(0.1f);
			G23.GetComponent<UnityEngine.UI.Image>().sprite = spr4[2];
			yield return new WaitForSeconds(0.1f);
			G23.GetComponent<UnityEngine.UI.Image>().sprite = spr4[0];
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator G24play()
	{
		while (true)
		{
			// Only two frames, 1 then 0, so spr5 needs at least two sprites.
			G24.GetComponent<UnityEngine.UI.Image>().sprite = spr5[1];
			yield return new WaitForSeconds(0.1f);
			G24.GetComponent<UnityEngine.UI.Image>().sprite = spr5[0];
			yield return new WaitForSeconds(0.1f);
		}
	}



	public void Off()
	{
		// Plays Cancel's default clip rather than a named one.
		Cancel.GetComponent<Animation>().Play();
		PlayerScript.AdditionalButtonsAreActive = false;
		test.GetComponent<ParticleSystem>().Play();
		BLUR.GetComponent<Animation>().Play("blurUP");
		partVIP.GetComponent<ParticleSystem>().Stop(); 
		partNOADS.GetComponent<ParticleSystem>().Stop();
		partSKINS.GetComponent<ParticleSystem>().Stop();
		partLEVELS.GetComponent<ParticleSystem>().Stop(); 
		// Stopping first discards whichever clip ScoreAppearing left playing before "ScoreDis"
		// starts.
		master.GetComponent<Animation>().Stop();
		imp.GetComponent<Animation>().Stop();
		master.GetComponent<Animation>().Play("ScoreDis");
		imp.GetComponent<Animation>().Play("ScoreDis");
		pack1.GetComponent<Animation>().Play("ballsDisAppearing");
		pack2.GetComponent<Animation>().Play("ballsDisAppearing");
		pack3.GetComponent<Animation>().Play("ballsDisAppearing");
		Text.GetComponent<Animation>().Play("ScoreDis");
		G20.GetComponent<Animation>().Play("ballsDisAppearing");
		G21.GetComponent<Animation>().Play("ballsDisAppearing");
		G22.GetComponent<Animation>().Play("ballsDisAppearing");
		G23.GetComponent<Animation>().Play("ballsDisAppearing");
		G24.GetComponent<Animation>().Play("ballsDisAppearing");
		// Restarts the same clip that Start plays on this object.
		gameObject.GetComponent<Animation>().Play("premium");
		BuyButton.GetComponent<Animation>().Stop();
		BuyButton.GetComponent<Animation>().Play("DisAppearing");


	}
	
}
