/*
 * Checks AndrToJava and HttpData: activity calls under their Java names, the gift switch read from
 * the local server, the hash, id and timestamp helpers, and a reward answer that unlocks levels
 * only for a known reward type.
 */
using System;
using UnityEngine;
using Xunit;

public class BridgeTests : GameTest
{
    [Fact]
    public void J13_ActivityCalls_ReachTheActivityByName()
    {
        Menu();
        Host.Activity.Clear();
        var bridge = AndrToJava.Instance;
        bridge.quitGame();
        bridge.showInsertAD();
        bridge.showRewardAD();
        bridge.checkPermission();
        // showRewardAD reaches the activity as showRewardVedioAD and quitGame as UnityExit, so the
        // Java names differ from the C# ones.
        Assert.Equal(new[] { "UnityExit", "showInsertAD", "showRewardVedioAD", "checkPermission" }, Host.Activity);
    }

    [Fact]
    public void J14_GiftSwitch_TakesTheServersAnswer()
    {
        Scenes.Start("Splash");
        Host.Frame();
        Assert.Equal("open", AndrToJava.Instance.giftSwitch);
    }

    [Fact]
    public void J14_GiftSwitch_KeepsCloseWhenTheRequestFails()
    {
        // With another path the request gets no switch answer, so the switch keeps its starting
        // value.
        Scenes.GiftSwitchUrl = Server.Url.Replace("giftSwitch", "other");
        Scenes.Start("Splash");
        Host.Frame(2);
        Assert.Equal("close", AndrToJava.Instance.giftSwitch);
    }

    [Fact]
    public void J15_HttpDataHelpers()
    {
        var obj = new GameObject("http");
        obj.SetActive(false);
        var http = obj.AddComponent<HttpData>();
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", http.GetMD5("abc"));
        Assert.NotEmpty(http.GetDeviceID());
        // Seconds since 1970 in UTC, whatever the device's zone.
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        try
        {
            Assert.InRange(long.Parse(http.GetTimeStamp()) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", null);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void J12_UnlockAllLevels_ByTheRewardAnswer()
    {
        var menu = Menu();
        menu.onLockAllLevel();
        Assert.Equal("showRewardVedioAD", Host.Activity[^1]);
        Answer("rewardVedioCab");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllLevels"));
        for (int i = 1; i <= 15; i++)
        {
            Assert.Equal(1, PlayerPrefs.GetInt(i.ToString()));
            Assert.False(menu.lockArray[i].activeSelf);
        }
    }

    [Fact]
    public void J12_UnknownRewardType_GrantsNothing()
    {
        var menu = Menu();
        AndrToJava.Instance.rewardType = "coins";
        Answer("rewardVedioCab");
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAllLevels"));
        Assert.True(menu.lockArray[1].activeSelf);
    }
}
