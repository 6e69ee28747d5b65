using UnityEngine; 
public class GameSoundController : MonoBehaviour {
	public AudioSource Source;
	/// <summary>
	/// StartOnly : only Check at the Start for stored issues &
	/// EveryTime : Evertime check.
	/// </summary>
	public processingTime CheckForMusicAt;
	public enum processingTime{StartOnly,EveryTime}
	public float maxVolume = 1.0f;
	// Use this for initialization
	void Awake () {
		Source = gameObject.GetComponent<AudioSource>();
		//Checking Sound Enable or Disable
		if(PlayerPrefs.GetInt ("GAME_SOUND",0)==1)
		{
			Source.enabled = true;
			Source.volume = maxVolume;
		}
		else if(PlayerPrefs.GetInt ("GAME_SOUND",0)==0)
		{
			Source.enabled = false;
			Source.volume = 0;
		}
	}
	
	void Start () 	{	}
	
	void Update () {
		// With StartOnly the setting is read once in Awake; a change made later in settings is not
		// picked up by this object.
		if(CheckForMusicAt == processingTime.EveryTime)
		{
			if (PlayerPrefs.GetInt ("GAME_SOUND", 0) == 1) {
				// Awake disables the source when sound starts off, so turn it back on here.
				Source.enabled = true;
				Source.volume = maxVolume;
						
			} else if (PlayerPrefs.GetInt ("GAME_SOUND", 0) == 0) {
				Source.volume = 0;
						
			}
		}	
	}
}
