using UnityEngine;
using UnityEngine.UI;

public class CoinsDisplay : MonoBehaviour {

    public Text myText;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame so coins spent or earned elsewhere show at once.
        myText.text = string.Empty + PlayerPrefs.GetInt("TOTAL_COINS", 0);
	}
}
