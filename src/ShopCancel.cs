/*
 * Closes the shop by clearing the static flag that lets Buy's Update show overlays, then plays
 * exit animations for the blur, balls, scroller and buy button. Only the coin or ad overlays that
 * match Buy's current mode are animated out. The buy button is found by its "buy" tag in Start, so
 * shopcancel depends on Start having run.
 */
using UnityEngine;

public class ShopCancel : MonoBehaviour
{
    public GameObject BLUR;
    public GameObject scrl;
    public GameObject shop;
    private GameObject buy;
    public GameObject ball;
    public GameObject coin;
    public GameObject AddCoin;
    public GameObject adv;
    public GameObject Adv;
    public GameObject direction;
    public GameObject unlock;
    public GameObject ad;
    public GameObject test;
    // Start is called before the first frame update
    void Start()
    {
        buy = GameObject.FindGameObjectWithTag("buy");
    }

    public void shopcancel()
    {
        // Cleared first so that Buy stops re-showing overlays on later frames.
        PlayerScript.ShopButtonsAreActive = false;
        BLUR.GetComponent<Animation>().Play("blurUP");
        shop.GetComponent<Shop>().BallsDisAppearing();
        ball.GetComponent<Animation>().Play("checkDisAppearing");
        test.GetComponent<ParticleSystem>().Play();
        // currentButton tells which overlay set is visible; in "nothing" or "Prem" mode neither
        // set is animated.
        if (buy.GetComponent<Buy>().currentButton == "Buy")
        {                      
            coin.GetComponent<Animation>().Play("checkDisAppearing");           
            AddCoin.GetComponent<Animation>().Play("DisAppearing");
            adv.GetComponent<Animation>().Play("checkDisAppearing");
        }
        scrl.GetComponent<SnapScrolling>().partStop();
        if (buy.GetComponent<Buy>().currentButton == "Adv")
        {
            Adv.GetComponent<Animation>().Play("DisAppearing");
            direction.GetComponent<Animation>().Play("checkDisAppearing");
            unlock.GetComponent<Animation>().Play("checkDisAppearing");
            ad.GetComponent<Animation>().Play("checkDisAppearing");
        }
        scrl.GetComponent<SnapScrolling>().CheckDisAppearing();
        buy.GetComponent<Animation>().Play("DisAppearing");
    }
    void OnMouseUpAsButton()
    {
        shopcancel();
    }
}
