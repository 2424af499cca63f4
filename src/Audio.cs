/*
 * Toggles game sound from a clickable icon and stores the choice in PlayerPrefs under "Audio".
 * Awake restores the saved state on each scene load. Each click flips the icon sprite, the stored
 * string and the player's AudioSource together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Audio : MonoBehaviour
{
    public Sprite VolumeOn;
    public Sprite VolumeOff;
    GameObject player;
    private void Awake()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        // Only the exact string "off" mutes here; any other stored value leaves the sprite as set
        // in the scene and sound on.
        if (PlayerPrefs.GetString("Audio") == "off")
        {
            gameObject.GetComponent<Image>().sprite = VolumeOff;
            player.GetComponent<AudioSource>().enabled = false;
        }
    }
    private void OnMouseUpAsButton()
    {
        if (PlayerPrefs.GetString("Audio") == "off")
        {
            GetComponent<Image>().sprite = VolumeOn;
            PlayerPrefs.SetString("Audio", "on");
            player.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            GetComponent<Image>().sprite = VolumeOff;
            PlayerPrefs.SetString("Audio", "off");
            player.GetComponent<AudioSource>().enabled = false;

        }
    }

}
