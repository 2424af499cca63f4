/*
 * Drives the shop's action button for the skin panel that the scroller has selected. Each frame,
 * Update reads the saved purchase state for that panel ID and picks a mode: equip, coin purchase,
 * ad unlock or premium. It also sets the sprite and price and shows or hides the coin and ad
 * overlays. A click acts on that mode by spending coins, starting the premium purchase or
 * equipping an owned skin. Ownership, coins and the equipped skin live in PlayerPrefs, keyed by
 * the panel ID as a string, and the same ID indexes Skins and colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buy : MonoBehaviour
{
    public Sprite buy100;
    public Sprite buy200;
    public Sprite buy250;
    public Sprite buy300;
    public Sprite contvip;
    public Sprite Use;
    public Sprite Nothing;
    public Sprite Checked;
    /// <summary>
    /// Mode chosen in Update: "nothing", "Buy", "Adv" or "Prem". ShopCancel reads it to decide
    /// which overlays to animate out.
    /// </summary>
    public string currentButton;    
    public GameObject scrl;
    public GameObject shop;
    public GameObject partBuying;
    public GameObject coin;
    private GameObject panel;
    public AudioClip success;
    public GameObject player;
    private GameObject[] balls;
    private GameObject[] backs;
    public GameObject pur;
    /// <summary>
    /// Indexed by panel ID, in step with colors. Both arrays need an entry for every ID that the
    /// scroller or the Adv button can supply.
    /// </summary>
    public Sprite[] Skins;
    public Color[] colors;
    public GameObject anim;
    private Image buttonImage;
    /// <summary>
    /// Coin cost, set by Update only in the "Buy" branch and spent in OnMouseUpAsButton.
    /// </summary>
    private int price;
    private SnapScrolling snapScrolling;
    public GameObject AddCoin;
    public GameObject adv;
    public GameObject anima;
    public GameObject Adv;
    public GameObject direction;
    public GameObject unlock;
    public GameObject ad;
    public GameObject animaa;
    public GameObject animf;
    /// <summary>
    /// Alpha 0 hides an element while keeping it in the scene; shown restores full opacity.
    /// </summary>
    Color hidden = new Color (1f, 1f, 1f, 0f);
    Color shown = new Color (1f, 1f, 1f, 1f);

    // Start is called before the first frame update
    void Start()
    {
        // A first launch is detected by skin 0 not being marked "Bought". Marking it makes the
        // default skin owned and equipped and zeroes the counters, so this block runs only while
        // that key is unset.
        if (PlayerPrefs.GetString("0") != "Bought")
        {
            PlayerPrefs.SetString("0", "Bought");
            PlayerPrefs.SetString("currentBall", "0");
            PlayerPrefs.SetInt("SkinsBought", 1);
            PlayerPrefs.SetString("Audio", "on");
            PlayerPrefs.SetInt("Catches", 0);
            PlayerPrefs.SetInt("Golds", 0); 
        }
        snapScrolling = scrl.GetComponent<SnapScrolling>();
        buttonImage = GetComponent<Image>();
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        string currB = PlayerPrefs.GetString("currentBall");
        // TryParse leaves icurrB at 0 when the stored value is missing or not a number, so skin 0
        // is applied.
        int icurrB;
        int.TryParse(currB, out icurrB);
        scrl.GetComponent<SnapScrolling>().PosToTheBall(icurrB);
        player.GetComponent<SpriteRenderer>().sprite = Skins[icurrB];
        player.GetComponent<TrailRenderer>().material.color = colors[icurrB];
        // Shares the skin tables with CurrentScore through static fields.
        CurrentScore.skins = Skins;
        CurrentScore.colors = colors;
    }
    /// <summary>
    /// Shows the coin-purchase overlay by restoring alpha and enabling its collider, then starts
    /// the coin and ad animations. AddCoinOff reverses the visibility and collider but does not
    /// stop the animations.
    /// </summary>
    public void AddCoinOn()
    {       
        AddCoin.GetComponent<Image>().color = shown;
        AddCoin.GetComponent<BoxCollider2D>().enabled = true;
        adv.GetComponent<SpriteRenderer>().color = shown;
        coin.GetComponent<SpriteRenderer>().color = shown;
        anim.GetComponent<Animation>().Play("coin");
        anima.GetComponent<Animation>().Play("Ad");
    }
    public void AddCoinOff()
    {
        
        AddCoin.GetComponent<Image>().color = hidden;
        AddCoin.GetComponent<BoxCollider2D>().enabled = false;
        adv.GetComponent<SpriteRenderer>().color = hidden;
        coin.GetComponent<SpriteRenderer>().color = hidden;
    }
    /// <summary>
    /// Ad-unlock mode disables this button's collider and enables the Adv button's collider, then
    /// shows the ad overlay. AdvOff does not re-enable this collider; Update's other branches do
    /// that.
    /// </summary>
    public void AdvOn()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Adv.GetComponent<BoxCollider2D>().enabled = true;
        direction.GetComponent<SpriteRenderer>().color = shown;
        unlock.GetComponent<SpriteRenderer>().color = shown;
        ad.GetComponent<SpriteRenderer>().color = shown;
        Adv.GetComponent<Image>().color = shown;
        animaa.GetComponent<Animation>().Play("Ad");
        animf.GetComponent<Animation>().Play("unlock");
    }
    public void AdvOff()
    {
        Adv.GetComponent<BoxCollider2D>().enabled = false;
        direction.GetComponent<SpriteRenderer>().color = hidden;
        unlock.GetComponent<SpriteRenderer>().color = hidden;
        ad.GetComponent<SpriteRenderer>().color = hidden;
        Adv.GetComponent<Image>().color = hidden;
    }
    // Update is called once per frame
    void Update()
    {
        // Owned panels take priority over the price bands and turn the button into equip. It shows
        // Nothing if that skin is already equipped and Use otherwise. The collider comes back only
        // while shop buttons are active.
        if (PlayerPrefs.GetString(snapScrolling.selectedPanID.ToString()) == "Bought")
        {
            currentButton = "nothing";
            AddCoinOff();
            AdvOff();
            if (PlayerScript.ShopButtonsAreActive) gameObject.GetComponent<BoxCollider2D>().enabled = true;
            if (PlayerPrefs.GetString("currentBall") == snapScrolling.selectedPanID.ToString())
            {
                buttonImage.sprite = Nothing;
            }
            else buttonImage.sprite = Use;
        }
        else if (snapScrolling.selectedPanID < 15)
        {
            // Price bands by panel ID: 0–4 cost 100, 5–8 cost 200, 9–11 cost 250 and 12–14 cost
            // 300. For example, ID 10 passes only the third check and sets price 250.
            currentButton = "Buy";
            if (snapScrolling.selectedPanID < 5)
            {
                buttonImage.sprite = buy100;
                price = 100;
            }
            if (snapScrolling.selectedPanID > 4 && snapScrolling.selectedPanID < 9)
            {
                buttonImage.sprite = buy200;
                price = 200;
            }
            if (snapScrolling.selectedPanID > 8 && snapScrolling.selectedPanID < 12)
            {
                buttonImage.sprite = buy250;
                price = 250;
            }
            if (snapScrolling.selectedPanID > 11)
            {
                buttonImage.sprite = buy300;
                price = 300;
            }
        }
        else if (snapScrolling.selectedPanID > 14 && snapScrolling.selectedPanID < 20)
        {
            // IDs 15–19 unlock through the ad button.
            currentButton = "Adv";
        }
        else if (snapScrolling.selectedPanID > 19)
        {
            // IDs 20 and above are premium.
            currentButton = "Prem";
        }
        // Overlays are toggled only while the shop is open. An owned panel sets currentButton to
        // "nothing", so none of these branches runs for it.
        if (PlayerScript.ShopButtonsAreActive)
        {
            if (currentButton == "Buy")
            {
                AddCoinOn();
                AdvOff();
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
            if (currentButton == "Adv")
            {
                // In ad mode the main button shows no sprite, because the Adv button now holds the
                // collider.
                buttonImage.sprite = Nothing;
                AdvOn();
                AddCoinOff();                
            }
            if (currentButton == "Prem")
            {
                buttonImage.sprite = contvip;
                AdvOff();
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }           
        }
    }
	void OnMouseUpAsButton()
	{
        // A coin purchase needs enough coins, an unowned panel and a non-premium mode. The new
        // skin is equipped at once, and the animation of its panel, found as the GameObject named
        // by the ID, is played.
        if (PlayerPrefs.GetInt("Coins") >= price && (PlayerPrefs.GetString(snapScrolling.selectedPanID.ToString()) != "Bought") && currentButton != "Prem")
        {            
            if (player != null)
            {
                player.GetComponent<AudioSource>().clip = success;
                player.GetComponent<AudioSource>().Play();
            }
            coin.GetComponent<SpriteRenderer>().color = hidden;
            buttonImage.sprite = Nothing;
            scrl.GetComponent<SnapScrolling>().PosToTheBall(snapScrolling.selectedPanID);
            player.GetComponent<SpriteRenderer>().sprite = Skins[snapScrolling.selectedPanID];
            player.GetComponent<TrailRenderer>().material.color = colors[snapScrolling.selectedPanID];
            PlayerPrefs.SetString("currentBall", snapScrolling.selectedPanID.ToString());
            PlayerPrefs.SetString(snapScrolling.selectedPanID.ToString(), "Bought");
            panel = GameObject.Find(snapScrolling.selectedPanID.ToString());
            // Coins are deducted after ownership is recorded. For example, 320 coins buying ID 6
            // at price 200 leaves 120.
            PlayerPrefs.SetInt("SkinsBought", PlayerPrefs.GetInt("SkinsBought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - price);
            partBuying.GetComponent<ParticleSystem>().Play();
            panel.GetComponent<Animation>().Play();
        }
        // Premium panels go to the Purchaser unless "VIP" is already marked bought.
        if (currentButton == "Prem" && (PlayerPrefs.GetString(snapScrolling.selectedPanID.ToString()) != "Bought") && PlayerPrefs.GetString("VIP") != "Bought")
        {
            pur.GetComponent<Purchaser>().pBuyMiddleSet();
        }
        // This check also runs right after a coin purchase, because the panel was just marked
        // "Bought". Both a fresh purchase and a tap on an owned skin therefore end with that skin
        // equipped and saved as currentBall.
        if (PlayerPrefs.GetString(snapScrolling.selectedPanID.ToString()) == "Bought")
        {
            buttonImage.sprite = Nothing;
            snapScrolling.PosToTheBall(snapScrolling.selectedPanID);
            PlayerPrefs.SetString("currentBall", snapScrolling.selectedPanID.ToString());
            player.GetComponent<SpriteRenderer>().sprite = Skins[snapScrolling.selectedPanID];
            player.GetComponent<TrailRenderer>().material.color = colors[snapScrolling.selectedPanID];            
        }        
    }
    /// <summary>
    /// Grants the skin named by the Adv button's currentID rather than the scroller selection. It
    /// hides the ad overlay, re-enables this button's collider, marks the skin owned and equipped,
    /// and restores full opacity on that skin's panel. Unlike the coin path, it deducts no coins.
    /// </summary>
    public void BuyingByAdv()
    {
        if (player != null)
        {
            player.GetComponent<AudioSource>().clip = success;
            player.GetComponent<AudioSource>().Play();
        }
        currentButton = "nothing";
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        direction.GetComponent<SpriteRenderer>().color = hidden;
        unlock.GetComponent<SpriteRenderer>().color = hidden;
        ad.GetComponent<SpriteRenderer>().color = hidden;
        Adv.GetComponent<Image>().color = hidden;
        coin.GetComponent<SpriteRenderer>().color = hidden;
        buttonImage.sprite = Nothing;
        PlayerPrefs.SetInt("SkinsBought", PlayerPrefs.GetInt("SkinsBought") + 1);
        scrl.GetComponent<SnapScrolling>().PosToTheBall(Adv.GetComponent<AdPurchaseButton>().currentID);
        player.GetComponent<SpriteRenderer>().sprite = Skins[Adv.GetComponent<AdPurchaseButton>().currentID];
        player.GetComponent<TrailRenderer>().material.color = colors[Adv.GetComponent<AdPurchaseButton>().currentID];
        PlayerPrefs.SetString("currentBall", Adv.GetComponent<AdPurchaseButton>().currentID.ToString());
        PlayerPrefs.SetString(Adv.GetComponent<AdPurchaseButton>().currentID.ToString(), "Bought");
        GameObject ball = GameObject.Find(Adv.GetComponent<AdPurchaseButton>().currentID.ToString());
        ball.GetComponent<Image>().color = shown;
        partBuying.GetComponent<ParticleSystem>().Play();
    }
}
