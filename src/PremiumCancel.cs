/*
 * Releasing a click on this object calls Off on premium's Premium component.
 */
using UnityEngine;

public class PremiumCancel : MonoBehaviour {
	public GameObject premium;



	void OnMouseUpAsButton()
	{
		premium.GetComponent<Premium> ().Off ();
	}
}
