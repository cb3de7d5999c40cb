/*
 * Plays the tipp clip once the AudioSource is idle, then disables itself so the clip plays once.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public AudioClip tipp;
	private bool player;

	void Update ()
	{
		if(GetComponent<AudioSource>().isPlaying==false)
		{
			GetComponent<AudioSource>().PlayOneShot(tipp);
			GetComponent<Sound>().enabled=false;
		}
	}

}
