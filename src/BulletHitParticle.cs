/*
 * When a collider tagged "Bullet" hits this object, it removes the bullet at once and can spawn a
 * hit particle as a child at the contact point. Half a second later it restores normal time scale
 * and physics step.
 */
using UnityEngine;

public class BulletHitParticle : MonoBehaviour {

    public GameObject mHitParticle;
    GameObject hitParticle;

	void Start () {
	    
	}
    void OnCollisionEnter(Collision hit)
    {
        print(gameObject.name+" hit by "+hit.collider.gameObject.tag);
        if (hit.collider.gameObject.tag == "Bullet")
        {
            if (mHitParticle && (Time.timeScale != 1))
            {
                hitParticle = Instantiate(mHitParticle, hit.contacts[0].point, hit.transform.rotation);
                hitParticle.transform.parent = gameObject.transform;
                // After parenting, the particle is flipped 180 degrees about its local X axis.
                hitParticle.transform.localEulerAngles = hitParticle.transform.localEulerAngles + new Vector3(180, 0f, 0f);
            }
            Invoke("resetTimeScale", 0.5f);
            Destroy(hit.collider.gameObject, 0f);
           
        }

    }
    void resetTimeScale()
    {
        Time.timeScale = 1;
        // The physics step follows time scale, so at scale 1 this gives 0.02 seconds.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
       
    }
}
