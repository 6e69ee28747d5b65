/*
 * Keeps one music player alive across scene loads and fades its volume toward a level set by the
 * current scene. Every frame it also pauses or resumes playback from the "GAME_SOUND" preference.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour {
    private static MenuMusic instance;
    public AudioSource mSource;
    public float maxVolume = 1f;
    private void Start()
    {
    }

    private void Update()
    {
        if((Application.loadedLevelName == "1_Splash")||(Application.loadedLevelName == "2_Menu"))
        {
            if (mSource.volume < maxVolume)
            {
                mSource.volume += 0.01f;
            }
            else
            {
                mSource.volume = maxVolume;
            }
        }
        else { 
        // Outside those two scenes the volume moves 0.005 per frame toward 0.3. Values between 0.3
        // and 0.305 snap to 0.3, so the volume stops stepping back and forth.
        if (mSource.volume < 0.3f)
        {
            mSource.volume += 0.005f;
        }
        else if (mSource.volume > 0.305f)
        {
            mSource.volume -= 0.005f;
        }
        else
        {
            mSource.volume = 0.3f;

        }
        }



        // This is added in Update cz when we do changes in setting and keep that flag false(disabled) so it's will update again and again.
        if (PlayerPrefs.GetInt("GAME_SOUND", 0) == 1)
        {
            mSource.UnPause();

        }
        else if (PlayerPrefs.GetInt("GAME_SOUND", 0) == 0)
        {
            mSource.Pause();
        }
    }
    private void Awake()
    {
        print("Awake Function Calling");
        // The first instance becomes the static one, and any later copy destroys its own object.
        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
