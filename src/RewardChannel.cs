/*
 * Runs a countdown shown as "00:SS" and lets the player earn extra time through a rewarded ad once
 * it reaches zero. OnEnable starts the countdown coroutine. When it expires, TimeRunOut fires
 * OnTimeRunOut, which shows a prompt text or, if giftSwitch is not "close", goes straight to
 * clickGift. clickGift and clickSure set rewardType to "time", request the ad and restart the
 * countdown, and AndrToJava grants the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardChannel : MonoBehaviour
{
    public float time=30;
    public Text timerText;
    private float currentTime;
    private bool isCompleted;
    public event System.Action TimeRunOut;
    public GameObject popUI;

    void OnEnable()
    {
        startTime();
    }

    public void startTime()
    {
        StartCountDown(time);
        // Removing the handler before adding it keeps a single subscription however many times
        // startTime runs.
        TimeRunOut -= OnTimeRunOut;
        TimeRunOut += OnTimeRunOut;
    }

     void PlayerCompletedMission()
    {
        isCompleted = true;
    }

    void OnTimeRunOut()
    {
        if (AndrToJava.Instance.giftSwitch == "close")
        {
            timerText.text = "点击领取礼包";
        }
        else
        {
            this.clickGift();
        }


    }

    public void StartCountDown(float _time)
    {
        currentTime = _time;
        timerText.text = "00:" + currentTime.ToString();
        // Each call starts its own coroutine; a restart while one is running gives two loops
        // decrementing the same currentTime.
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        Debug.Log("1111111111111111111CountDown");
        while (currentTime > 0)
        {

            yield return new WaitForSeconds(1);
            currentTime--;
            UpdateText();
        }
        // startTime has attached OnTimeRunOut before any countdown begins, so the event is not
        // null here.
        this.TimeRunOut();
    }

    void UpdateText()
    {

        string Sec = "00:";
        // Pads single digits, for example 7 shows "00:07" and 12 shows "00:12"; Max clamps the
        // value to 0 if currentTime drops below zero.
        if (Mathf.Max(0, currentTime) < 10)
        {
            Sec = "00:0";
        }

        timerText.text = Sec + Mathf.Max(0, currentTime);
    }


    public void clickGift()
    {
        Debug.Log("AndrToJava.Instance.giftSwitch==" + AndrToJava.Instance.giftSwitch);
     
        // Clicks are ignored while the countdown is still running.
        if (this.currentTime > 0) {
            return;
        }
        if (AndrToJava.Instance.giftSwitch == "close")
        {
            this.showPop();
        }
        else
        {
            AndrToJava.Instance.rewardType = "time";
            AndrToJava.Instance.showRewardAD();
            startTime();
        }
    }

    public void showPop()
    {
        popUI.SetActive(true);
    }

    public void clickSure()
    {
        this.closePop();
        AndrToJava.Instance.rewardType = "time";
        AndrToJava.Instance.showRewardAD();
        startTime();
    }

    public void closePop()
    {
        popUI.SetActive(false);
    }
}
