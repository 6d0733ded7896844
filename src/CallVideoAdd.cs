/*
 * Starts a rewarded video by sending a message to the ad object. Once that object's AdManager
 * reports the video watched, it adds gems, saves the new total and refreshes the on-screen count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CallVideoAdd : MonoBehaviour
{
    public GameObject adObject;
    public bool callOn;
    public Text DiamondText;
    int rewardGemCount;

    public CallVideoAdd()
    {
        this.rewardGemCount = 5;
    }

    public virtual void Start()
    {
        DiamondText = GameObject.Find("diamondText").GetComponent<Text>();
    }

    public virtual void CallAd()
    {
        // Update ignores videoWatched while this flag is false, so only requests started here pay
        // out.
        callOn = true;
        adObject.SendMessage("adAction", 3);
    }

    // The reward is given once the ad object reports the video watched.
    public virtual void Update()
    {
        AdManager ad = adObject.GetComponent<AdManager>();
        if (callOn && ad.videoWatched)
        {
            callOn = false;
            // Both flags are cleared so each watch pays once; for example, 10 gems become 15.
            ad.videoWatched = false;
            StaticVariables.DiamonNo += rewardGemCount;
            PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
            PlayerPrefs.Save();
            DiamondText.text = "x " + StaticVariables.DiamonNo;
        }
    }
}
