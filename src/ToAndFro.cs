/*
 * Eases the local z position back and forth between minValue and maxValue. It moves only while the
 * time scale is exactly 1.
 */
using UnityEngine;

public class ToAndFro : MonoBehaviour
{
	public float minValue;
	public float maxValue;
	public bool moveForward = true;
	public float toFroSpeed = 1.0f;

	void Start ()
	{
	
	}

	void Update ()
	{
		if (Time.timeScale == 1) {
			if (moveForward) {
				// Lerp only approaches its target and never reaches it, so the direction flips
				// within 1 unit of the bound. For example, with maxValue 10 it flips once z passes
				// 9.
				if (transform.localPosition.z <= maxValue-1) {
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, Mathf.Lerp (transform.localPosition.z, maxValue, Time.deltaTime * toFroSpeed));
				} 
				else 
				{
					moveForward = false;
				}
			} 
			else 
			{
				if (transform.localPosition.z >= minValue+1) {
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, Mathf.Lerp (transform.localPosition.z, minValue, Time.deltaTime * toFroSpeed));
				} 
				else 
				{
					moveForward = true;
				}
			}
		}
	}
}
