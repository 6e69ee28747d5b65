using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour {
    public Text m_Text;
    public Color[] allColors;
    // Use this for initialization
    void Start () {
        // allColors must have at least one entry, or indexing throws.
        m_Text.color = allColors[Random.Range(0, allColors.Length)];
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}

    /// <summary>
    /// Re-rolls the colour when a pooled or re-enabled text is shown again.
    /// </summary>
    void OnEnable()
    {
        m_Text.color = allColors[Random.Range(0, allColors.Length)];
    }
}
