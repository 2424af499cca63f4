/*
 * Shows the stored coin total, rereading PlayerPrefs every frame so that changes made by other
 * scripts appear; GettingCoins adds k and plays the particle effect.
 */
using UnityEngine;
using TMPro;

public class Coins : MonoBehaviour
{
    TextMeshProUGUI text;
    public GameObject part;



    void Awake()
    {
        Application.targetFrameRate = 60;
        text = GetComponent<TextMeshProUGUI>();
    }


    void Update()
    {

        text.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    public void GettingCoins(int k)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + k);

        part.GetComponent<ParticleSystem>().Play();

    }
}
