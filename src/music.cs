/*
 * Keeps one persistent music player that swaps between two clips on request and sets its volume
 * from the "Audio" preference each frame.
 */
using UnityEngine;

public class music : MonoBehaviour
{

	public AudioClip a1,a2;



	public void ChangeToHard()
	{
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = a2;
		GetComponent<AudioSource> ().Play ();
	}

	public void ChangeBack()
	{
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = a1;
		GetComponent<AudioSource> ().Play ();
	}

    void Update()
    {
	// Only "on" gives a volume of 0.5; any other value or a missing key mutes the music.
	if (PlayerPrefs.GetString ("Audio") == "on") {
		GetComponent<AudioSource> ().volume = 0.5f;
	} else {
		GetComponent<AudioSource> ().volume = 0;
	}

    }

    private static music instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }

        else
        {
            // A later copy, such as one from a reloaded scene, destroys its whole GameObject, so
            // the first player keeps playing.
            Destroy(this.gameObject);
        }
        

    }

}
