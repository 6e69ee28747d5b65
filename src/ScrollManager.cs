/*
 * Snaps a horizontally scrolled level list to pages 1280 units wide. Awake opens the page that
 * holds the furthest unlocked level. While the user drags, Update works out the nearest page from
 * the content's x position. After a drag ends, each frame eases the content toward that page.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollManager : MonoBehaviour {

	public bool isScrolling;
	public RectTransform content;
	public int currentView;
	public float xPos;
	// Use this for initialization
	void Awake()
	{
		print ("Level No" + PlayerPrefs.GetInt ("LEVEL_NO"));
		// 15 levels per page: LEVEL_NO 16 to 30 opens page 2, and so on up to page 4 for levels 46
		// to 60. Above 60, currentView keeps its existing value.
		if (PlayerPrefs.GetInt ("LEVEL_NO", 0) <= 15) {
			currentView = 1;
		} else if (PlayerPrefs.GetInt ("LEVEL_NO", 0) > 15 && PlayerPrefs.GetInt ("LEVEL_NO", 0) <= 30) {
			currentView = 2;
		} else if (PlayerPrefs.GetInt ("LEVEL_NO", 0) > 30 && PlayerPrefs.GetInt ("LEVEL_NO", 0) <= 45) {
			currentView = 3;
		} else if (PlayerPrefs.GetInt ("LEVEL_NO", 0) > 45 && PlayerPrefs.GetInt ("LEVEL_NO", 0) <= 60) {
			currentView = 4;
		}
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isScrolling)
		{
			// Integer arithmetic gives page boundaries at x = -640, -1920, -3200 and -3840. For
			// example, x = -2000 selects page 3.
			if(content.transform.localPosition.x <= 0 && content.transform.localPosition.x > - 1280 * 1/2)
			{
				currentView = 1;
			}
			else if(content.transform.localPosition.x <= - 1280 * 1/2 && content.transform.localPosition.x > - 1280 * 3/2)
			{
				currentView = 2;
			}
			else if(content.transform.localPosition.x <= - 1280 * 3/2 && content.transform.localPosition.x > - 1280 * 5/2)
			{
				currentView = 3;
			}
			else if(content.transform.localPosition.x <= - 1280 * 5/2 && content.transform.localPosition.x > - 1280 * 6/2)
			{
				currentView = 4;
			}
		}

		// The target x for page n is -1280 * (n - 1), so page 3 targets -2560. Each frame covers
		// the fraction deltaTime of the remaining distance.
		xPos = Mathf.Lerp(content.transform.localPosition.x,((1280*currentView) - 1280)*-1,Time.deltaTime*1.0f);


		// xPos is computed every frame but applied only after dragging ends, so the snap does not
		// fight the user's drag.
		if(isScrolling == false)snap();
	
	}
		
	void snap()
	{
		content.transform.localPosition = new Vector2(xPos,content.transform.localPosition.y);
	}
	
	public void onScroll(Vector2 vec)
	{
	}
	
	public void beginDrag()
	{
		// Cancels a pending end-of-drag so that a new drag started within the one-second delay
		// keeps isScrolling set.
		CancelInvoke("endDragNow");
		isScrolling = true;
	}
	
	public void endDrag()
	{
		// Snapping waits one second after release, leaving time for the list's own movement to
		// settle first.
		Invoke("endDragNow",1.0f);
	}
	
	void endDragNow()
	{
		isScrolling = false;
	}
	

}
