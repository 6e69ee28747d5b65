/*
 * When a "Bullet"-tagged object collides, this shows a hit particle if the time scale is not 1. It
 * destroys the bullet, explodes the linked bottle, and resets time to normal 0.5 seconds later.
 * smash triggers the gentler explode2 instead.
 */
using UnityEngine;

public class BulletHitParticle2 : MonoBehaviour
{
	public GameObject mHitParticle;
	private GameObject hitParticle;
	public BottleExplode mExplodeScript;

	void Start ()
	{
	
	}

	void OnCollisionEnter (Collision hit)
	{
		if (hit.collider.gameObject.tag == "Bullet") {
			if (mHitParticle && Time.timeScale != 1) {
				hitParticle = Instantiate (mHitParticle, hit.contacts [0].point, hit.transform.rotation); 
				hitParticle.transform.parent = gameObject.transform;
				hitParticle.transform.localEulerAngles += new Vector3 (180, 0, 0);
			}
			Invoke ("resetTimeScale", 0.5f);
			Destroy (hit.collider.gameObject, 0.0f);
			mExplodeScript.explode ();
		}
	}

	void resetTimeScale()
	{
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}

	public void smash()
	{
		mExplodeScript.explode2 ();
	}


}
