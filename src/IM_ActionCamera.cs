using UnityEngine;

public class IM_ActionCamera : MonoBehaviour {
	/// <summary>
	/// True while the GUI camera mode is on; the game starts in it.
	/// </summary>
	public static bool isGUI = true;
}
