/*
 * Shatters an object into loose physics pieces, once only. Awake reads the sound setting. explode
 * and explode2 share the once flag and do the same steps with different force ranges: detach the
 * object, destroy it after 7.5 seconds, play a random clip, then free each piece and push it with
 * values from chooseRandomNumber.
 */
using UnityEngine;

public class BottleExplode : MonoBehaviour
{
	public bool increaseFidgetSpeed;
	public Translate mRotationScript;
	public GameObject[] mObjectBodies;
	public bool once;

	public AudioSource m_Audiosource;
	public AudioClip[] allSounds;
	bool isSound;

	void Awake()
	{
		// Sound is on only when the stored value is 1. A missing key reads as 0, so sound stays
		// off.
		if(PlayerPrefs.GetInt("GAME_SOUND", 0) == 1)
		{
			isSound = true;
		}

	}

	void Start ()
	{
	
	}

	void playBottleSmashAudio()
	{
		if (isSound) 
		{
			// With int arguments, Random.Range excludes the upper bound, so the index is 0 to
			// Length-1.
			m_Audiosource.PlayOneShot(allSounds[Random.Range(0, allSounds.Length)]);
		}

	}

	public void explode()
	{
		// The once flag is shared with explode2, so after either method runs, both do nothing.
		if (!once) {
			print ("EXP");
			if (increaseFidgetSpeed)
			 { 
				mRotationScript.increaseRotationSpeed ();
			}
			transform.parent = null;
			Destroy (gameObject, 7.5f);
			playBottleSmashAudio ();
			for (int i = 0; i < mObjectBodies.Length; i++) 
			{
				mObjectBodies [i].tag = "smashed";
				mObjectBodies [i].GetComponent<Rigidbody> ().isKinematic = false;
				// Each axis picks its value independently. The x and z forces are ±100, ±200 or
				// ±300, never zero. The y force is 400 to 500, so every piece is thrown upward,
				// for example (-200, 460, 100).
				mObjectBodies [i].GetComponent<Rigidbody> ().AddForce (chooseRandomNumber (-300, -200, -100, 100, 200, 300), chooseRandomNumber (400, 420, 440, 460, 480, 500), chooseRandomNumber (-300, -200, -100, 100, 200, 300));
				mObjectBodies [i].GetComponent<Rigidbody> ().AddTorque (chooseRandomNumber (-300, -200, -100, 100, 200, 300), chooseRandomNumber (400, 420, 440, 460, 480, 500), chooseRandomNumber (-300, -200, -100, 100, 200, 300));
			}
			once = true;
		}
	}

	public void explode2()
	{
		if (!once) {
			print ("EXP");
			if (increaseFidgetSpeed)
			{
				mRotationScript.increaseRotationSpeed ();
			}
			transform.parent = null;
			Destroy (gameObject, 7.5f);
			playBottleSmashAudio ();
			for (int i = 0; i < mObjectBodies.Length; i++) 
			{
				mObjectBodies [i].tag = "smashed";
				mObjectBodies [i].GetComponent<Rigidbody> ().isKinematic = false;
				// These ranges are half those in explode: sideways ±50 to ±150 and upward 200 to
				// 300.
				mObjectBodies [i].GetComponent<Rigidbody> ().AddForce (chooseRandomNumber (-150, -100, -50, 50, 100, 150), chooseRandomNumber (200, 220, 240, 260, 280, 300), chooseRandomNumber (-150, -100, -50, 50, 100, 150));
				mObjectBodies [i].GetComponent<Rigidbody> ().AddTorque (chooseRandomNumber (-150, -100, -50, 50, 100, 150), chooseRandomNumber (200, 220, 240, 260, 280, 300), chooseRandomNumber (-150, -100, -50, 50, 100, 150));
			}
			once = true;
		}
	}


	/// <summary>
	/// Random.Range(1,7) with ints yields 1 to 6, so each of the six arguments is equally likely.
	/// </summary>
	int chooseRandomNumber(int value1, int value2, int value3, int value4, int value5, int value6)
	{
		switch(Random.Range(1,7))
		{
		case 1:
			return value1;
		case 2:
			return value2;
		case 3:
			return value3;
		case 4:
			return value4;
		case 5:
			return value5;
		case 6:
			return value6;
		default:
			return value1;
		}

	}
}
