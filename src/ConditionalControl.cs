/*
 * Sets otherObject active or inactive when this component is enabled or disabled. Each change runs
 * through Invoke after its own configured delay.
 */
using UnityEngine;

public class ConditionalControl : MonoBehaviour
{
	public GameObject otherObject;

	[Space(20f,order = 1)]
	public bool activateOtherOnEnable;
	public bool deactivateOtherOnEnable;
	/// <summary>
	/// The delay is in seconds and follows the scaled time that Invoke uses.
	/// </summary>
	public float delayForOnEnable;

	[Space(20f,order = 1)]
	public bool activateOtherOnDisable;
	public bool deactivateOtherOnDisable;
	public float delayForOnDisable;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnEnable()
	{
		if (activateOtherOnEnable) 
		{
			Invoke ("activateOtherObject", delayForOnEnable);
		}

		if (deactivateOtherOnEnable) 
		{
			Invoke ("deactivateOtherObject", delayForOnEnable);
		}
	}

	void OnDisable()
	{
		if (activateOtherOnDisable) 
		{
			Invoke ("activateOtherObject", delayForOnDisable);
		}

		if (deactivateOtherOnDisable) 
		{
			Invoke ("deactivateOtherObject", delayForOnDisable);
		}
	}

	/// <summary>
	/// otherObject must be assigned, or this throws when the invoke fires.
	/// </summary>
	void activateOtherObject()
	{
		otherObject.SetActive (true);
	}

	void deactivateOtherObject()
	{
		otherObject.SetActive (false);
	}
}
