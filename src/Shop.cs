/*
 * Opens the ball shop on click and refreshes the list of "Ball"-tagged objects every frame. When
 * no overlay flag is set, the click claims the shop flag and plays entrance animations chosen by
 * the Buy component's currentButton string. It then shows the balls and tints each one by purchase
 * state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Shop : MonoBehaviour
{
	public GameObject BLUR, Cancl;
	public GameObject scrlBall;
	GameObject[] balls;
	public GameObject ball;
	GameObject Player;
	GameObject buy;
	public GameObject test;
	public GameObject snap;
	public GameObject coin, AddCoin, adv, Adv, direction, unlock,ad;


	void Awake()
	{
		if (Player == null)
		{

			Player = GameObject.FindGameObjectWithTag("Player");
		}
		balls = GameObject.FindGameObjectsWithTag("Ball");

		buy = GameObject.FindGameObjectWithTag("buy");
	}

	public int Conv(string a)
	{
		int temp = 0;

		// TryParse leaves temp at 0 on failure, so a non-numeric name such as "Red" converts to 0.
		int.TryParse(a, out temp);
		return temp;
	}


	void OnMouseUpAsButton()
	{
		if (PlayerScript.ShopButtonsAreActive == false && PlayerScript.AdditionalButtonsAreActive == false)
		{
			PlayerScript.ShopButtonsAreActive = true;
			scrlBall.GetComponent<SnapScrolling>().CheckAppearing();
			// Only the exact strings "Buy" and "Adv" select a group of animations; any other value
			// animates neither group.
			if (buy.GetComponent<Buy>().currentButton == "Buy")
			{
				coin.GetComponent<Animation>().Play("checkAppearing");
				AddCoin.GetComponent<Animation>().Play("BYanim");
				adv.GetComponent<Animation>().Play("checkAppearing");
			}
			if (buy.GetComponent<Buy>().currentButton == "Adv")
			{
				Adv.GetComponent<Animation>().Play("BYanim");
				direction.GetComponent<Animation>().Play("checkAppearing");
				unlock.GetComponent<Animation>().Play("checkAppearing");
				ad.GetComponent<Animation>().Play("checkAppearing");
			}
			test.GetComponent<ParticleSystem>().Stop();
			BallsAppearing();
			ball.GetComponent<Animation>().Play("checkAppearing");
			BLUR.GetComponent<Animation>().Play("blurDOWN");
			snap.GetComponent<SnapScrolling>().partPlay();


			buy.GetComponent<Animation>().Play("BYanim");
			Cancl.GetComponent<Animation>().Play("Appearing");
			BallsColor();
		}
	}

	public void Update()
	{
		// Scanning again each frame keeps balls in step with objects activated since Awake, at the
		// cost of a scene search per frame.
		Find();
	}

	public void Find()
	{
		balls = GameObject.FindGameObjectsWithTag("Ball");

	}

	public void BallsColor()
	{
		for (int i = 0; i < balls.Length; i++)
		{
			// A ball is tinted grey (0.5) unless its name key is "Bought" or its name parses to 20
			// or more. An unbought "7" is grey and "25" is white. Non-numeric names parse to 0 and
			// so are grey.
			if (PlayerPrefs.GetString(balls[i].name) != "Bought" && Conv(balls[i].name)<20)
			{
				Color color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				balls[i].GetComponent<Image>().color = color;
			}
			else
			{
				Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				balls[i].GetComponent<Image>().color = color;
			}

		}
	}

	public void BallsAppearing()
	{
		
		
		for (int i = 0; i < balls.Length; i++)
		{
			
			balls[i].GetComponent<Animation>().Play("ballsAppearing");

		}
		snap.GetComponent<SnapScrolling>().partPlay();
	}

	public void BallsDisAppearing()
	{
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].GetComponent<Animation>().Play("ballsDisAppearing");


		}
		snap.GetComponent<SnapScrolling>().partStop();
	}
}
