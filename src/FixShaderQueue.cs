/*
 * At start, adds AddQueue to the render queue of this object's renderer material. If there is no
 * renderer, it changes the projector material after 0.1 seconds.
 */
using UnityEngine;

public class FixShaderQueue : MonoBehaviour {

	public int AddQueue = 1;

	void Start () {
		if(GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().sharedMaterial.renderQueue += AddQueue;
		}
		else
			Invoke("SetProjectorQueue", 0.1f);
	}
	
	void SetProjectorQueue()
	{
		GetComponent<Projector>().material.renderQueue += AddQueue;
	}
	
	void Update () {
	
	}
}
