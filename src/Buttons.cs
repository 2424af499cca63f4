/*
 * Gives press feedback to UI buttons, choosing animation clips by the GameObject's name. A press
 * plays a first clip and dims the Image to light grey, and a release plays the matching second
 * clip and restores white. Names share clip prefixes: BuyingCancel uses BC, the three Buying price
 * buttons BB, balls and backs BS, buy, AddCoin and Adv BY, restart and price BO, and any other
 * name B. The GameObject needs an Animation holding those clips and an Image component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class Buttons : MonoBehaviour
{

    private void Awake()
    {

    }


    /// <summary>
    /// A release over the same collider on the object named cancel plays CancelDis, and other names
    /// do nothing here.
    /// </summary>
    void OnMouseUpAsButton()
    {

        if (this.gameObject.name == "cancel")
        {
            gameObject.GetComponent<Animation>().Play("CancelDis");
        }
    }
    void OnMouseDown()
    {

        // The name must match exactly, so renaming a button in the scene changes which clip it
        // gets or drops it to the default pair.
        switch (gameObject.name)
        {
            case "BuyingCancel":
                {
                    gameObject.GetComponent<Animation>().Play("BCfirst");
                    break;
                }
            case "Buying1.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBfirst");
                    break;
                }
            case "Buying4.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBfirst");
                    break;
                }
            case "Buying9.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBfirst");
                    break;
                }
            case "balls":
                {
                    gameObject.GetComponent<Animation>().Play("BSfirst");
                    break;
                }
            case "backs":
                {
                    gameObject.GetComponent<Animation>().Play("BSfirst");
                    break;
                }
            case "buy":
                {
                    gameObject.GetComponent<Animation>().Play("BYfirst");
                    break;
                }
            case "AddCoin":
                {
                    gameObject.GetComponent<Animation>().Play("BYfirst");
                    break;
                }
            case "Adv":
                {
                    gameObject.GetComponent<Animation>().Play("BYfirst");
                    break;
                }
            // revive plays no press clip but still gets the grey tint below.
            case "revive":
                {
                    break;
                }
            case "restart":
                {
                    gameObject.GetComponent<Animation>().Play("BOfirst");
                    break;
                }
            case "price":
                {
                    gameObject.GetComponent<Animation>().Play("BOfirst");
                    break;
                }
            // cancel has no case here, so its press plays Bfirst, while its release below plays
            // nothing.
            default: gameObject.GetComponent<Animation>().Play("Bfirst"); break;
        }



        // The tint is applied after any clip starts, and OnMouseUp resets it to white, so a press
        // with no matching release leaves the button grey.
        GetComponent<Image>().color = new Color(0.9f, 0.9f, 0.9f);
    }
    void OnMouseUp()
    {

        // This mirrors the press switch with second clips; the only difference is cancel, which
        // plays nothing on release.
        switch (gameObject.name)
        {
            case "BuyingCancel":
                {
                    gameObject.GetComponent<Animation>().Play("BCsecond");
                    break;
                }
            case "Buying1.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBsecond");
                    break;
                }
            case "Buying4.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBsecond");
                    break;
                }
            case "Buying9.99":
                {
                    gameObject.GetComponent<Animation>().Play("BBsecond");
                    break;
                }
            case "balls":
                {
                    gameObject.GetComponent<Animation>().Play("BSsecond");
                    break;
                }
            case "backs":
                {
                    gameObject.GetComponent<Animation>().Play("BSsecond");
                    break;
                }
            case "buy":
                {
                    gameObject.GetComponent<Animation>().Play("BYsecond");
                    break;
                }
            case "AddCoin":
                {
                    gameObject.GetComponent<Animation>().Play("BYsecond");
                    break;
                }
            case "Adv":
                {
                    gameObject.GetComponent<Animation>().Play("BYsecond");
                    break;
                }
            // cancel releases without a clip, and its visible response comes from the CancelDis
            // clip in OnMouseUpAsButton.
            case "cancel":
                {
                    break;
                }
            case "revive":
                {
                    break;
                }
            case "restart":
                {
                    gameObject.GetComponent<Animation>().Play("BOsecond");
                    break;
                }
            case "price":
                {
                    gameObject.GetComponent<Animation>().Play("BOsecond");
                    break;
                }
            default: gameObject.GetComponent<Animation>().Play("Bsecond"); break;
        }


        // Undoes the 0.9 grey tint set on press.
        gameObject.GetComponent<Image>().color = Color.white;
    }
}
