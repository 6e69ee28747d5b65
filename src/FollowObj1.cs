using UnityEngine;

public class FollowObj1 : MonoBehaviour {

    public SmoothFollowCS mFollowScript;
	// Use this for initialization
	void Start () {
        // Unparents so this object no longer inherits motion from its former parent.
        gameObject.transform.parent = null;
    }
	
	// Update is called once per frame
	void Update () {
     
        // When the followed target is gone this helper removes itself shortly after.
        if(mFollowScript.target==null)
        {
            Destroy(gameObject, 0.05f);
        }
    }
}
