/*
 * Closes the settings panel. A click plays the blur and this button's hide animation and plays
 * DisAppearing on every button tagged "SettingButtons". It then starts the test particle system
 * and clears PlayerScript.AdditionalButtonsAreActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsCancel : MonoBehaviour
{
    public GameObject BLUR;
    GameObject[] buttons;
    public GameObject test;

    private void Awake()
    {
        // Found once in Awake, so only buttons active and tagged at that moment are included.
        buttons = GameObject.FindGameObjectsWithTag("SettingButtons");
    }
    private void OnMouseUpAsButton()
    {
        BLUR.GetComponent<Animation>().Play("blurUP");
        gameObject.GetComponent<Animation>().Play("CancelDis");
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animation>().Play("DisAppearing");
        }
        test.GetComponent<ParticleSystem>().Play();
        PlayerScript.AdditionalButtonsAreActive = false;

    }
}
