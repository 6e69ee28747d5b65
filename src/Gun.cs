using UnityEngine;

/// <summary>
/// The rifle. GamePlayManager loads it for each stage: one round chambered (AmmoIn), the rest in
/// the Clip, the zoomed field of view and the sway while zoomed.
/// </summary>
public class Gun : MonoBehaviour {
	public int AmmoIn;
	public int Clip;
	public float[] ZoomFOVLists;
	public float noise_Zoomed;
}
