/*
 * Animates a coin by cycling through twelve sprites. When the player touches the coin, it adds one
 * to the saved coin count and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class InGameCoin : MonoBehaviour
{
    public Sprite Sprite1;
    public Sprite Sprite2;
    public Sprite Sprite3;
    public Sprite Sprite4;
    public Sprite Sprite5;
    public Sprite Sprite6;
    public Sprite Sprite7;
    public Sprite Sprite8;
    public Sprite Sprite9;
    public Sprite Sprite10;
    public Sprite Sprite11;
    public Sprite Sprite12;

    /// <summary>
    /// Set in Awake, which runs before Start, so the renderer is fetched before the animation
    /// coroutine starts.
    /// </summary>
    SpriteRenderer sr;
    GameObject bonusGameObject;
    // Use this for initialization
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders tagged Player collect the coin.
        if (collision.tag == "Player")
        {
            // The count is kept in PlayerPrefs under Coins, so it persists between sessions. A
            // missing key reads as 0, so the first coin stores 1.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
            // Destroying the object also stops the animation coroutine running on it.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        StartCoroutine(WaitBeforeChanges());
    }

    IEnumerator WaitBeforeChanges()
    {
        // Loops forever at 0.05 seconds per sprite, so one full twelve-sprite cycle takes 0.6
        // seconds.
        while (true) {
            sr.sprite = Sprite1;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite2;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite3;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite4;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite5;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite6;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite7;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite8;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite9;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite10;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite11;
            yield return new WaitForSeconds(0.05f);
            sr.sprite = Sprite12;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
