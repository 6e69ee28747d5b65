/*
 * Plays one randomly chosen hit clip when the object starts, but only if GAME_SOUND is 1.
 */
using UnityEngine;

public class SoundOnBulletHit : MonoBehaviour {



	public AudioSource m_Audiosource;
	public AudioClip[] allSounds;

	bool isSound = false;
	// Use this for initialization

	void Awake()
	{
		if(PlayerPrefs.GetInt("GAME_SOUND",0) == 1)
		{
			isSound = true;
		}
		else
		{
			isSound = false;
		}
	}

	void Start () {
	
		if(isSound)
		{
		// The integer Random.Range excludes its upper bound, so the index stays within allSounds.
		m_Audiosource.PlayOneShot(allSounds[Random.Range(0,allSounds.Length)]);
		}
	}
}
