/*
 * Awards points for a hit and shows them. showText spawns a floating label under this object's
 * parent, adds the points for the hit tag to the game manager's currentPoints, and schedules a
 * star effect a moment later. In every case the label text and the points added come from the same
 * switch branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextController : MonoBehaviour {
    [Space(15)]
    public GameObject floatingTextPrefab;
    public GamePlayManager m_GameManager;
    [Space(15)]
    public GameObject starEffectPrefab;
    public GameObject starEffectRef;

    // Use this for initialization
    void Start () {
	
	}
   public void showText(string hitTag,int bulletNumer,int bottlesCounter)
    {

        GameObject floatingText = Instantiate(floatingTextPrefab);
        floatingText.transform.SetParent(gameObject.transform.parent);
        // This is a fixed spot in the parent's local space, 250 units below its origin.
        floatingText.transform.localPosition = new Vector3(0, -250f, 0);


        // A label for bullet number 0 stays for four seconds; any other label is removed after 1.3
        // seconds.
        if (bulletNumer == 0)
        {
            Destroy(floatingText, 4f);
        }
        else
        {
            Destroy(floatingText, 1.3f);
        }

        Invoke("showStarEffect", 0.1f);

        switch (hitTag)
        {
            case "five":
                floatingText.GetComponent<Text>().text = "+5 Points";
                m_GameManager.currentPoints += 5;

                break;
            case "six":
                floatingText.GetComponent<Text>().text = "+6 Points";
                m_GameManager.currentPoints += 6;
                break;
            case "seven":
                floatingText.GetComponent<Text>().text = "+7 Points";
                m_GameManager.currentPoints += 7;
                break;
            case "eight":
                floatingText.GetComponent<Text>().text = "+8 Points";
                m_GameManager.currentPoints += 8;
                break;
            case "nine":
                floatingText.GetComponent<Text>().text = "+9 Points";
                m_GameManager.currentPoints += 9;

                break;
            case "ten":
                // Ten points for each bottle the bullet went through, as the label shows.
                floatingText.GetComponent<Text>().text = "+" + 10 * bottlesCounter + " Points";
                // For example, a bottlesCounter of 3 shows "+30 Points" and adds 30, while a count
                // of 0 adds nothing.
                m_GameManager.currentPoints += 10 * bottlesCounter;

                break;
            // Unknown tags still show a label reading "+0 Points" and leave the total unchanged.
            default:
                floatingText.GetComponent<Text>().text = "+0 Points";
                m_GameManager.currentPoints += 0;
                break;
        }
    }
    void showStarEffect()
    {
        // The effect spawns at the reference object's position and sits beside it under the same
        // parent.
        GameObject starEffect = Instantiate(starEffectPrefab, starEffectRef.transform.position, Quaternion.identity);
        starEffect.transform.SetParent(starEffectRef.transform.parent);

    }

}
