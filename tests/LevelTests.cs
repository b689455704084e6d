/*
 * Exercises the gameplay UI of the level scenes: start-up state, the countdown and its reward
 * offer, pause, scene changes, game over and completion, the control choice, the rewind recorder
 * and the gift countdown. Each test starts a level, seeds PlayerPrefs keys to pick the branch
 * under test, steps frames or seconds, and then checks panels, PlayerPrefs, Time.timeScale and
 * what reached Host.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static RCCCarControllerV2 Car => Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>();

    [Fact]
    public void J16_LevelStart()
    {
        Scenes.Start("Level1");
        var ui = Object.FindObjectOfType<GamePlayUI>();
        // Frozen before the first frame, so the checks below show the level releasing this body
        // between 1.4 and 1.6 seconds after start, not at once.
        ui.RewindRigidBody[1].constraints = RigidbodyConstraints.FreezeAll;
        PlayerPrefs.SetInt("OH", 1);
        Host.Frame();
        Assert.Same(ui, GamePlayUI.Instance);
        // Start-up sets Hilighter, clears OH and leaves AMB2 at 0; the slider starts at 298.
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("Hilighter"), PlayerPrefs.GetInt("OH"), PlayerPrefs.GetInt("AMB2")));
        Assert.True(ui.timerBool && !ui.RewardPanel.activeSelf);
        Assert.Equal(298, ui.slider.value);
        Assert.Contains("showInsertAD", Host.Activity);
        Host.Run(1.4f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ui.RewindRigidBody[1].constraints);
        Host.Run(0.2f);
        Assert.Equal(RigidbodyConstraints.None, ui.RewindRigidBody[1].constraints);
    }

    [Fact]
    public void J16_SceneFour_WaitsForTimerStart()
    {
        var ui = Level("Level3");
        // Level3 holds the clock at 120 with audio paused until timer_Start is called.
        Host.Run(2);
        Assert.True(AudioListener.pause);
        Assert.Equal(120, ui.timer);
        ui.timer_Start();
        Host.Frame();
        Assert.False(AudioListener.pause);
        Assert.True(ui.timer < 120);
    }

    [Fact]
    public void J17_Countdown_ShowsTimeThenTimesOutOnce()
    {
        var ui = Level();
        ui.timer = 65.52f;
        Host.Frame();
        // 65.52 seconds shows as 01:05, that is one minute and five whole seconds, with the
        // fraction dropped.
        Assert.Equal("01:05", Find("Canvas/Text").GetComponent<Text>().text);
        ui.timer = 0.01f;
        Host.Frame();
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("level_failed_1", Host.Analytics);
        // A further frame after the time-out must not log the failure a second time.
        Host.Analytics.Clear();
        Host.Frame();
        Assert.Empty(Host.Analytics);
    }

    [Fact]
    public void J17_TimeOut_OffersTheRewardThenEndsAfterIt()
    {
        var ui = Level();
        // With playServicesCheck set, running out offers the reward panel instead of ending the
        // level.
        PlayerPrefs.SetInt("playServicesCheck", 1);
        ui.timer = 0.01f;
        Host.Frame();
        Assert.True(ui.RewardPanel.activeSelf && !ui.GameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        ui.timeReward = true;
        // RewardWacthed 1 with timeReward set grants 30 seconds and resumes play; when those run
        // out, the level ends with no second offer.
        PlayerPrefs.SetInt("RewardWacthed", 1);
        Host.Frame();
        Assert.InRange(ui.timer, 29.9f, 30);
        Assert.True(!ui.RewardPanel.activeSelf && Time.timeScale == 1);
        Host.Run(30);
        Assert.True(ui.GameOverPanel.activeSelf && !ui.RewardPanel.activeSelf);
    }

    [Fact]
    public void J18_PauseAndResume()
    {
        var ui = Level();
        PlayerPrefs.SetInt("playServicesCheck", 1);
        ui.Pause();
        Assert.True(!ui.timerBool && ui.pausePanel.activeSelf && !Car.steeringShown);
        Assert.Equal((0f, 0f, 1), (AudioListener.volume, Time.timeScale, PlayerPrefs.GetInt("PauseAdCallDB")));
        ui.Resume();
        Assert.True(ui.timerBool && !ui.pausePanel.activeSelf && Car.steeringShown);
        Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
    }

    [Fact]
    public void J19_SceneFlow()
    {
        Level("Level5").MainMenu();
        Host.Frame();
        Assert.Equal("Menu", Scene);
        Level("Level5").Restart();
        Host.Frame();
        Assert.Equal("Level5", Scene);
        Level("Level5").Next();
        Host.Frame();
        Assert.Equal("Level6", Scene);
        // Level9B is last in line, so its Next returns to the menu.
        Level("Level9B").Next();
        Host.Frame();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void J20_GameOver()
    {
        var ui = Level("Level4");
        PlayerPrefs.SetInt("playServicesCheck", 1);
        ui.GameOver();
        Assert.True(ui.GameOverPanel.activeSelf && !Car.steeringShown);
        Assert.Equal((0f, 0f, 1), (Time.timeScale, AudioListener.volume, PlayerPrefs.GetInt("LvlFailedAdCallDB")));
        // The failure event carries the level number and comes before the screen event.
        Assert.Equal(new[] { "level_failed_4", "LevelFailedScreen" }, Host.Analytics);
    }

    [Fact]
    public void J21_LevelComplete_SavesTheLevelAndAsksTheAdOnce()
    {
        var ui = Level("Level2");
        PlayerPrefs.SetInt("playServicesCheck", 1);
        ui.levComp();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("2"), PlayerPrefs.GetInt("LvlCompleteAdCallDB")));
        Assert.True(ui.CompletePanel.activeSelf && Time.timeScale == 0);
        Assert.Equal(new[] { "level_complete_2", "LevelCompleteScreen" }, Host.Analytics);
        // With the flag cleared, a second completion does not set it again, so the ad is asked for
        // only once.
        PlayerPrefs.SetInt("LvlCompleteAdCallDB", 0);
        ui.levComp();
        Assert.Equal(0, PlayerPrefs.GetInt("LvlCompleteAdCallDB"));
    }

    [Fact]
    public void J22_LevelControls_ReapplyCarAndHelicopter()
    {
        var ui = Level("Level3");
        var heli = Find("HelicopterModel").GetComponent<HelicopterController>();
        PlayerPrefs.SetInt("AMB2", 1);
        // AMB2 set to 1 makes this second car take the control choice too.
        var second = Scenes.Make<RCCCarControllerV2>("AMBULANCE 06 (1)");
        ui.Pause();
        ui.Steering();
        Assert.Equal(("S", "S", "S"), (Car.control, second.control, heli.control));
        Assert.True(Car.steeringShown && second.steeringShown && !ui.pausePanel.activeSelf && Time.timeScale == 1 && AudioListener.volume == 1);
        ui.Tilt();
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("S"), PlayerPrefs.GetInt("T"), PlayerPrefs.GetInt("B")));
        Assert.Equal(("T", "T"), (Car.control, heli.control));
        ui.Touchbuttons();
        Assert.Equal(("B", "B"), (Car.control, heli.control));
        // A new level does not reset PlayerPrefs, so B is still stored, and Steering in Level1
        // leaves that helicopter on B.
        Level("Level1").Steering();
        Assert.Equal("B", Find("HelicopterModel").GetComponent<HelicopterController>().control);
    }

    [Fact]
    public void J23_TimeReward()
    {
        var ui = Level();
        // YES_Click asks for a reward video of type time, and the answer sets the timer to 150.
        ui.YES_Click();
        Assert.Equal(("time", "showRewardVedioAD"), (AndrToJava.Instance.rewardType, Host.Activity[^1]));
        Answer("rewardVedioCab");
        Assert.InRange(ui.timer, 149.9f, 150);
        ui.timeReward = true;
        // RewardWacthed 2 counts as no reward: the unavailable notice and game over appear, and
        // the key returns to 0.
        PlayerPrefs.SetInt("RewardWacthed", 2);
        Host.Frame();
        Assert.True(ui.reward_ad_unavailable.activeSelf && ui.GameOverPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RewardWacthed"));
        ui = Level();
        ui.NO_Click();
        Assert.True(ui.GameOverPanel.activeSelf && !ui.RewardPanel.activeSelf);
    }

    [Fact]
    public void J24_Rewind_PutsObjectsBackToTheChosenFrame()
    {
        var ui = Level();
        var car = Find("AMBULANCE 06").transform;
        // Twenty frames record x and vertical velocity, each equal to the frame number.
        for (int i = 1; i <= 20; i++)
        {
            car.position = new Vector3(i, 0, 0);
            car.GetComponent<Rigidbody>().velocity = new Vector3(0, i, 0);
            Host.Frame();
        }
        ui.YES_Rewind_Click();
        Assert.Equal(1, PlayerPrefs.GetInt("RewardAdCallDB"));
        PlayerPrefs.SetInt("RewardWacthed", 1);
        Host.Frame();
        Assert.True(OnTenter1.rewindBool && ui.RewindSliderBtn.activeSelf && ui.RewindPlayBtn.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ui.RewindRigidBody[1].constraints);
        // 10.6 on the slider selects index 10 with the fraction dropped, and Draging then restores
        // x and velocity of 10.
        ui.slider.value = 10.6f;
        Host.Frame();
        Assert.Equal(10, ui.RewindObj[0].indexVal);
        ui.RewindObj[0].Draging();
        Assert.Equal((10f, 10f), (car.position.x, car.GetComponent<Rigidbody>().velocity.y));
        ui.RewindPlayClick();
        Assert.True(!OnTenter1.rewindBool && Time.timeScale == 1 && !ui.RewindSliderBtn.activeSelf);
    }

    [Fact]
    public void J25_Recording_KeepsAtMostThreeHundredFrames()
    {
        // 450 frames leave 300 stored, and IndexIcrementBool is set once the store is full.
        var keeper = Level().RewindObj[0];
        for (int i = 1; i <= 450; i++)
        {
            keeper.transform.position = new Vector3(i, 0, 0);
            Host.Frame();
        }
        Assert.Equal(300, keeper.indexVal);
        Assert.True(RewindObjectsTimeKeeper.IndexIcrementBool);
        // Rewinding with the slider at its end: nothing is recorded, the latest frame comes back.
        keeper.transform.position = Vector3.zero;
        OnTenter1.rewindBool = true;
        Host.Frame(2);
        Assert.Equal(298, keeper.indexVal);
        keeper.Draging();
        Assert.Equal(450, keeper.transform.position.x);
    }

    [Fact]
    public void J26_GiftCountdown()
    {
        Menu();
        var gift = Scenes.Make<RewardChannel>("Gift", g => g.popUI.SetActive(false));
        Assert.Equal("00:30", gift.timerText.text);
        Host.Run(25);
        Assert.Equal("00:05", gift.timerText.text);
        // A click before the 30 seconds run out leaves the popup shut.
        gift.clickGift();
        Assert.False(gift.popUI.activeSelf);
        Host.Run(5);
        // When the count reaches zero, the text changes to the claim prompt.
        Assert.Equal("点击领取礼包", gift.timerText.text);
        gift.clickGift();
        Assert.True(gift.popUI.activeSelf);
        // clickSure asks for a reward video of type time and restarts the count at 30 seconds.
        gift.clickSure();
        Assert.Equal(("00:30", "showRewardVedioAD", "time"), (gift.timerText.text, Host.Activity[^1], AndrToJava.Instance.rewardType));
        Assert.False(gift.popUI.activeSelf);
        // With the switch open, the next end of the count asks for the video by itself and
        // restarts the count.
        AndrToJava.Instance.giftSwitch = "open";
        Host.Activity.Clear();
        Host.Run(30);
        Assert.Equal(("00:30", "showRewardVedioAD"), (gift.timerText.text, Host.Activity[^1]));
    }
}
