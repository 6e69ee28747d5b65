using UnityEngine;
using System;

public class SmoothFollowCS : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;

	public float heightDamping = 2.0f;

	public float rotationDamping = 3.0f;

	public float RotationOffsetValue = 5.0f;

	public bool AddRotationOffset = false;

	/// <summary>
	/// Runs in FixedUpdate, so damping steps track physics ticks rather than rendered frames.
	/// </summary>
	void FixedUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		if (AddRotationOffset) 
		{
			
			// Damp the rotation around the y-axis "The Offset Value is Added Here"
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle + RotationOffsetValue, rotationDamping * Time.deltaTime* (1/Time.timeScale));
			// Damp the height
			
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight,heightDamping*Time.deltaTime * (1/Time.timeScale));
		} else 
		{
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime * (1/Time.timeScale));
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime * (1/Time.timeScale));
		}

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		// Always look at the target
		
		transform.LookAt (target);
	}
}
