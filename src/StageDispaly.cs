using UnityEngine;
using UnityEngine.UI;

public class StageDispaly : MonoBehaviour {
	public Text myText;
	// Use this for initialization
	void Start () {
		// Shows 1 when the scene starts without going through the menu's chooseLevel.
		myText.text = "Stage "+MenuManager.currentLevel;
	}
	
}
