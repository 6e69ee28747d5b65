/*
 * Shows a message for the rewarded-video result that is stored under the "RewardedVideoStatus"
 * preference, reading it every frame. Enabling the object resets the status to 0, so an old result
 * is not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashReceive : MonoBehaviour
{
    public Text inappDiscriptionText;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The values 1, 0, 2, 3, 4 and 10 each map to a message. Any other value leaves the
        // current text as it is.
        if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 1)
        {
            inappDiscriptionText.text = "You have been rewarded with 500 coins.";
        }
        else if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 0)
        {
            inappDiscriptionText.text = " ";
        }
        else if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 2)
        {
            inappDiscriptionText.text = "Video Skipped! Watch Full Video.";
        }
        else if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 3)
        {
            inappDiscriptionText.text = "Unable To Play! Try Again.";
        }
        else if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 4)
        {
            inappDiscriptionText.text = "Failed To Load! Try Again.";
        }
        else if (PlayerPrefs.GetInt("RewardedVideoStatus", 0) == 10)
        {
            inappDiscriptionText.text = "Please connect to Internet.";
        }

    }

    void OnEnable()
    {
        PlayerPrefs.SetInt("RewardedVideoStatus", 0);
    }

}
