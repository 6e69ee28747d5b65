/*
 * Searches up through the ancestors for an EffectSettings in their children. It then sends that
 * component an empty collision at start and again on each later enable.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour {

	private EffectSettings effectSettings;
	private bool isInitialized;

	/// <summary>
	/// Each recursive call climbs one parent. At the root the search stops, and effectSettings
	/// stays null.
	/// </summary>
	void GetEffectSettingsComponent(Transform tr)
	{
		Transform parentTransform = tr.parent;
		if(parentTransform != null)
		{
			effectSettings = parentTransform.GetComponentInChildren<EffectSettings>();
			if(effectSettings == null)
				GetEffectSettingsComponent(parentTransform.transform);
		}
	}

	void Start () {
		GetEffectSettingsComponent(transform);
		effectSettings.OnCollisionHandler(new CollisionInfo());
		isInitialized = true;
	}

	void OnEnable ()
	{
		if (isInitialized) 
		{
			effectSettings.OnCollisionHandler(new CollisionInfo());
		}
	}

}
