/*
 * Bridges the game to the Android activity. Each show, check and quit method looks up
 * UnityPlayer.currentActivity and calls a named Java method on it. A reward callback grants
 * whatever rewardType names. One instance, kept across scene loads, is published in Instance for
 * scripts such as RewardChannel, which set rewardType before requesting an ad. HttpData overwrites
 * giftSwitch with a server reply.
 */
using System;
using UnityEngine;

public class AndrToJava : MonoBehaviour
{
    public static AndrToJava Instance;
    public EventHandler<EventArgs> OnAdRewarded;
    public string rewardResult = "success";
    public bool isGift;
    public string giftSwitch = "close";
    public string clickSwitch = "close";
    public int clickTimes = -1;
    public string rewardType = string.Empty;

    private HttpData httpData;
    private string gameName = "酷炫飞车";

    private void Start()
    {
        // DontDestroyOnLoad keeps this object alive across scene changes; Instance is set only
        // here, so scripts that read it before this Start runs get null.
        DontDestroyOnLoad(this);
        Instance = this;
        // The anonymous handler ignores the sender and args and just runs giveRewards; Start runs
        // once per component, so it is attached once.
        OnAdRewarded += delegate { giveRewards(); };
    }

    public void quitGame()
    {
        // AndroidJavaClass works only in an Android player, and the named Java method has to exist
        // on the activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("UnityExit");

    }

    public void showRewardAD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showRewardVedioAD");
    }

    public void rewardVedioCab(string msg)
    {
        Debug.Log("rewardVedioCab");
        // Start attaches giveRewards to OnAdRewarded. msg is not used.
        this.OnAdRewarded(this, null);
    }

    public void showInsertAD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showInsertAD");
    }

    public void checkPermission()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkPermission");
    }

    public void giveRewards()
    {
        // rewardType is read through the static Instance; an empty or unknown type falls to
        // default and grants nothing. The value is not cleared afterwards, so a later callback
        // grants the same reward again.
        switch (AndrToJava.Instance.rewardType)
        {
            case "level":
                PlayerPrefs.SetInt("UnlockAllLevels", 1);

                // Level keys are the numbers 1–15 as strings. The loop below rereads them, all now
                // 1, and hides the lock object at each index 1–15 of MainMenu.Instance.lockArray,
                // so that array needs at least 16 entries.
                PlayerPrefs.SetInt("1", 1);
                PlayerPrefs.SetInt("2", 1);
                PlayerPrefs.SetInt("3", 1);
                PlayerPrefs.SetInt("4", 1);
                PlayerPrefs.SetInt("5", 1);
                PlayerPrefs.SetInt("6", 1);
                PlayerPrefs.SetInt("7", 1);
                PlayerPrefs.SetInt("8", 1);
                PlayerPrefs.SetInt("9", 1);
                PlayerPrefs.SetInt("10", 1);
                PlayerPrefs.SetInt("11", 1);
                PlayerPrefs.SetInt("12", 1);
                PlayerPrefs.SetInt("13", 1);
                PlayerPrefs.SetInt("14", 1);
                PlayerPrefs.SetInt("15", 1);
                PlayerPrefs.SetInt("UnlockAllLevels", 1);
                for (int i = 1; i <= 15; i++)
                {
                    if (PlayerPrefs.GetInt(i.ToString()) == 1)
                    {
                        MainMenu.Instance.lockArray[i].SetActive(false);
                    }
                }
                break;
            case "time":
                // Adds 30 to the gameplay timer held by GamePlayUI.Instance.
                GamePlayUI.Instance.timer = GamePlayUI.Instance.timer + 30;
                break;
            default:

                break;

        }
    }

}
