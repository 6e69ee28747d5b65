/*
 * Draws a full-screen texture in OnGUI, moving its alpha toward 1 or toward 0 by fadeSpeed per
 * second. The direction is set by whichever of fadeIn or fadeOut ran last.
 */
using UnityEngine;

public class fadeOUT : MonoBehaviour {
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.3f;

    //Global Variables
    private int drawDepth = -1;
    private float alpha = 1.0f;
    private int fadeDir = 1;


    void OnGUI()
    {
        GUI.depth = drawDepth;

        // At the default fadeSpeed of 0.3, a full fade takes about 3.3 seconds.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        if(alpha > 1.0f)
        {
            alpha = 1.0f;
        }
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    void fadeIn()
    {
        fadeDir = -1;
    }

    void fadeOut()
    {
        fadeDir = 1;
    }
     
    /// <summary>
    /// OnEnable runs before Start, so on the first enable this overrides it: the texture starts
    /// invisible and fades to opaque.
    /// </summary>
    void Start()
    {
        alpha = 0;
        fadeOut();
    }
    void OnEnable()
    {
        alpha = 1;
        fadeIn();
    }
}
