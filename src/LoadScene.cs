/*
 * Waits loadingDelay seconds after the scene starts, then begins loading sceneToLoad
 * asynchronously.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string sceneToLoad = "Enter Scene Name Here";
	public float loadingDelay = 2f;
	
	// Use this for initialization
	void Start () {
		Invoke ("loadScene", loadingDelay);
    }

    private void loadScene()
    {
		Application.LoadLevelAsync (sceneToLoad);
    }
}
