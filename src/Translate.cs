/*
 * Spins and moves its object every frame at the per-axis speeds, but only while time scale is
 * exactly 1. It switches itself off whenever the "Stop_spinner" preference is 1.
 */
using UnityEngine;

public class Translate : MonoBehaviour {

    public  int direction ;
	public bool chooseRandomDirection = true;
	public float RotationSpeedX;
	public float RotationSpeedY;
	public float RotationSpeedZ;
	
	public float TranslationSpeedX;
	public float TranslationSpeedY;
	public float TranslationSpeedZ;

    public bool stopOnTimeScaleZero = true;
    public float zRotIncValue = 1;
   
	// Use this for initialization
	void Awake () {
		if (chooseRandomDirection)
		{
			// Random.Range with int arguments excludes the upper bound, so the result is 0 or 1,
			// which gives a direction of -1 or 1.
			switch (Random.Range(0,2))
			{

			case 0 : 
				direction = -1;
				break;
			case 1:
				direction = 1;
				break;
			default:
				direction = 1;
				
				break;
			}
		}
    }

	void Start()
	{
		if (PlayerPrefs.GetInt ("Stop_spinner") == 1)
		{
			gameObject.GetComponent<Translate> ().enabled = false;
		} else 
		{
			gameObject.GetComponent<Translate> ().enabled = true;
		}
	}

	// Update is called once per frame
	void Update () {

		if (PlayerPrefs.GetInt ("Stop_spinner") == 1)
		{
			gameObject.GetComponent<Translate> ().enabled = false;
		} else 
		{
			gameObject.GetComponent<Translate> ().enabled = true;
		}

        if (Time.timeScale == 1)
        {
			// The direction flips only the Z rotation; X and Y rotation and all translation keep
			// their sign.
			transform.Rotate(RotationSpeedX * Time.deltaTime, RotationSpeedY * Time.deltaTime, RotationSpeedZ * Time.deltaTime * direction);
			transform.Translate(TranslationSpeedX * Time.deltaTime, TranslationSpeedY * Time.deltaTime, TranslationSpeedZ * Time.deltaTime);


        }
	}
    public void increaseRotationSpeed()
    {
        // Each call adds zRotIncValue, which is 1 by default, to the Z spin speed.
        RotationSpeedZ += zRotIncValue;
    }

}
