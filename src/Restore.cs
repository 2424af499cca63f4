/*
 * Clicking restores earlier purchases through the Purchaser component on pur, but only when
 * PlayerPrefs does not already mark VIP as "Bought".
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class Restore : MonoBehaviour
{
    public GameObject pur;

    private void OnMouseUpAsButton()
    {
        if(PlayerPrefs.GetString("VIP") != "Bought")
        {
            pur.GetComponent<Purchaser>().RestorePurchases();
        }
    }
}
