/*
 * Opens the settings overlay on click. It claims the shared overlay flag, blurs the background and
 * animates the settings buttons cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class Settings : MonoBehaviour
{


	public GameObject BLUR;
	public GameObject Cancl;



	public GameObject test;

	GameObject[] Buttons;

	void Awake()
	{
		// Collected only once here. FindGameObjectsWithTag returns only active objects, so buttons
		// inactive at Awake are never animated.
		Buttons = GameObject.FindGameObjectsWithTag("SettingButtons");
	}


	void OnMouseUpAsButton()
	{
		if (PlayerScript.AdditionalButtonsAreActive == false && PlayerScript.ShopButtonsAreActive == false)
		{
			PlayerScript.AdditionalButtonsAreActive = true;
			BLUR.GetComponent<Animation>().Play("blurDOWN");
			for (int i = 0; i < Buttons.Length; i++)
			{
				Buttons[i].GetComponent<Animation>().Play("settanim");
			}
			Cancl.GetComponent<Animation>().Play("Appearing");

			test.GetComponent<ParticleSystem>().Stop();
		}

	}
}
