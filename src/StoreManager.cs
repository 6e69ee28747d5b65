/*
 * Hides the panel held in inappPanel when disableInappPanel runs.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {
	public GameObject inappPanel;

	public void disableInappPanel()
	{
		inappPanel.SetActive(false);
	}
}
