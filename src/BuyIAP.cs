/*
 * Buy button for the VIP pack: once the VIP key reads Bought it swaps in the nothing sprite, and
 * until then a click starts the purchase through Purchaser.
 */
using UnityEngine;

public class BuyIAP : MonoBehaviour
{
    public GameObject pur;
    public Sprite nothing;
    void Start()
    {
        if (PlayerPrefs.GetString("VIP") == "Bought")
        {
            GetComponent<UnityEngine.UI.Image>().sprite = nothing;
        }
    }
    void OnMouseUpAsButton()
    {

        if (PlayerPrefs.GetString("VIP") != "Bought")
        {
            pur.GetComponent<Purchaser>().pBuyMiddleSet();

        }
    }



    /// <summary>
    /// Each call adds 5 to SkinsBought, matching the five skin keys set by Buying5Balls.
    /// </summary>
    public void BuyingVIP()
    {
        PlayerPrefs.SetString("VIP", "Bought");
        Buying5Balls();
        PlayerPrefs.SetInt("SkinsBought", PlayerPrefs.GetInt("SkinsBought") + 5);
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = nothing;

    }

    public void Buying5Balls()
    {
        PlayerPrefs.SetString("20", "Bought");
        PlayerPrefs.SetString("21", "Bought");
        PlayerPrefs.SetString("22", "Bought");
        PlayerPrefs.SetString("23", "Bought");
        PlayerPrefs.SetString("24", "Bought");


    }
}
