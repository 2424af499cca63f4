/*
 * Chooses an idle animation from the screen's aspect ratio, pulls in the rect on squarer screens,
 * and bobs the object diagonally around its start position.
 */
using UnityEngine;

public class MenuText : MonoBehaviour
{
	RectTransform animRect;
	public float value;
	Vector2 start;

	void Awake()
	{
		value = (float)Screen.width / Screen.height;
		// Width over height, so 2340x1080 gives about 2.17 and plays "Always3".
		if (value >= 1.9f)
		{
			GetComponent<Animation>().Play("Always3");
		}
		else
		{
			gameObject.GetComponent<Animation>().Play("Always");
		}

		animRect = GetComponent<RectTransform>();
		if(value <= 1.4f)
		{
			animRect.offsetMax = new Vector2(39,490);
		}

	}

	void Start()
	{
		value = (float)Screen.width / Screen.height;
		start.x = transform.position.x;
		start.y = transform.position.y;

	}



	void Update()
	{

		value = (float)Screen.width / Screen.height;
		float speed = 6f;
		float amount = 0.2f;

		// Both axes use the same sine, so the object moves along a diagonal by ±0.2 units with a
		// period of about 1.05 s.
		transform.position = new Vector2(start.x + Mathf.Sin(Time.time * speed) * amount, start.y + Mathf.Sin(Time.time * speed) * amount);
	}
}
