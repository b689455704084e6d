/*
 * Covers the splash and loading screens and the main menu: first-run defaults and restored
 * settings, screen switching, level selection, the options page, and the stored control,
 * vibration, volume, sensitivity and gear choices. Every setting is a PlayerPrefs key, so tests
 * seed keys before the first frame and read them back, and level selection is judged by the name
 * of the scene that becomes active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J1_Splash_FillsTheBarThenLoadsTheMenu()
    {
        Scenes.Start("Splash");
        var bar = Object.FindObjectOfType<SplashScene>().ProgreesSlider;
        Host.Frame(50);
        // Half the bar after 50 frames means 0.01 per frame; the scene is still Splash after 100
        // frames and becomes Menu one frame later.
        Assert.Equal(0.5f, bar.value, 3);
        Host.Frame(50);
        Assert.Equal("Splash", Scene);
        Host.Frame();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void J2_LoadingScreen_MovesThenHidesAfterTwoSeconds()
    {
        var loading = Scenes.Make<loadingScript>("LoadingScrn");
        Host.Run(1);
        // The bar moves about 0.2 per second; at two seconds the screen hides and the handler goes
        // back to 0.
        Assert.InRange(loading.handler.value, 0.18f, 0.2f);
        Host.Run(1.02f);
        Assert.False(loading.gameObject.activeSelf);
        Assert.Equal(0, loading.handler.value);
    }

    [Fact]
    public void J3_MenuStart_FirstRun()
    {
        Scenes.Start("Menu");
        // 2048 MB gives quality level 2, while 1024 MB in the next test gives level 0.
        Host.MemoryMB = 2048;
        PlayerPrefs.SetInt("6", 1);
        var menu = Object.FindObjectOfType<MainMenu>();
        menu.playbtn_hilighter.SetActive(false);
        Host.Frame();
        // A first run stores these defaults: vibration and volume on, sensitivity 3, OT set, and
        // the buttons control.
        Assert.Equal(new[] { 1, 1, 3, 1, 1 }, new[] { "vib", "vol", "SC", "OT", "B" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(menu.auto_tick.activeSelf && !menu.manual_tick.activeSelf);
        // Besides level 6, stored above, only lock 16 is hidden.
        Assert.Equal(new[] { 6, 16 }, Enumerable.Range(0, 17).Where(i => !menu.lockArray[i].activeSelf));
        Assert.True(menu.playbtn_hilighter.activeSelf);
        Assert.Single(menu.music.Played);
        Assert.Contains("showInsertAD", Host.Activity);
        var ads = Object.FindObjectOfType<AdsCallerManager>();
        Assert.Equal(2, ads.bannerHidden);
        // bannerHidden goes from 2 to 4 within the next seven seconds.
        Host.Run(7.02f);
        Assert.Equal(4, ads.bannerHidden);
        // A width of 15 marks the selected control, and the others stay at 5.
        Assert.Equal(15, menu.buttons.sizeDelta.x);
    }

    [Fact]
    public void J3_MenuStart_RestoresStoredSettings()
    {
        Scenes.Start("Menu");
        Host.MemoryMB = 1024;
        // vib 7 is not 1, so vibration shows as off and is stored back as 0; vol 0 pauses audio,
        // and allowgears 1 ticks manual.
        foreach (var (key, value) in new[] { ("OT", 1), ("vib", 7), ("vol", 0), ("Hilighter", 1), ("allowgears", 1), ("S", 1) })
            PlayerPrefs.SetInt(key, value);
        Host.Frame();
        var menu = MainMenu.Instance;
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("vib"));
        Assert.True(menu.vibOff.activeSelf && !menu.vibOn.activeSelf && menu.voloff.activeSelf);
        Assert.True(AudioListener.pause);
        Assert.True(menu.manual_tick.activeSelf && !menu.auto_tick.activeSelf);
        // The stored steering choice lasts through eight seconds of menu.
        Host.Run(8);
        Assert.Equal(1, PlayerPrefs.GetInt("S"));
    }

    [Fact]
    public void J4_MenuScreens()
    {
        var menu = Menu();
        menu.Play();
        Assert.True(!menu.Mmenu.activeSelf && menu.ModeScreen.activeSelf);
        menu.ModeBack();
        Assert.True(menu.Mmenu.activeSelf && !menu.ModeScreen.activeSelf);
        menu.Normal();
        Assert.True(menu.SelectionScreen.activeSelf && menu.normal.activeSelf);
        menu.Challenge();
        menu.LevelBack();
        Assert.True(!menu.SelectionScreen.activeSelf && !menu.normal.activeSelf && !menu.challenge.activeSelf && menu.ModeScreen.activeSelf);
        menu.options();
        menu.OptionBack();
        Assert.True(!menu.Options.activeSelf && menu.Mmenu.activeSelf);
        menu.showRate();
        Assert.True(menu.ratePop.activeSelf);
        menu.closeRate();
        Assert.False(menu.ratePop.activeSelf);
        menu.MOdeLock_Click();
        // The mode info panel stays up for between 2.9 and 3.1 seconds.
        Host.Run(2.9f);
        Assert.True(menu.ModeInfoPanel.activeSelf);
        Host.Run(0.2f);
        Assert.False(menu.ModeInfoPanel.activeSelf);
    }

    [Fact]
    public void J5_LevelSelect_LoadsEachLevel()
    {
        // Each pair names a MainMenu method and the scene it must open.
        var levels = "lev1 Level1,lev2 Level9,lev2B Level9B,lev3 Level2,lev4 Level3,lev5 Level4,lev6 Level14,lev7 Level15," +
            "Clev1 Level5,Clev2 Level10,Clev3 Level6,Clev4 Level11,Clev5 Level7,Clev6 Level12,Clev7 Level8,Clev8 Level13";
        foreach (var pair in levels.Split(','))
        {
            var (method, scene) = (pair.Split(' ')[0], pair.Split(' ')[1]);
            var menu = Menu();
            menu.LoadingScrn.SetActive(false);
            typeof(MainMenu).GetMethod(method).Invoke(menu, null);
            Assert.True(menu.LoadingScrn.activeSelf);
            Host.Frame();
            Assert.Equal(scene, Scene);
            Assert.Contains("StartActivityIndicator", Host.Handheld);
        }
        for (int i = 1; i <= 5; i++)
        {
            // Each loader call runs on a fresh engine, so the scene checked comes from that call
            // alone.
            Host.Reset();
            typeof(LevelLoader1).GetMethod("L" + i).Invoke(Scenes.Make<LevelLoader1>("loader"), null);
            Host.Frame();
            Assert.Equal("Level" + i, Scene);
        }
    }

    [Fact]
    public void J6_Options_ShowTheSavedSensitivityAndControl()
    {
        Scenes.Start("Menu");
        foreach (var (key, value) in new[] { ("OT", 1), ("SC", 4), ("Hilighter", 1), ("T", 1), ("B", 1) })
            PlayerPrefs.SetInt(key, value);
        Host.Frame();
        var menu = MainMenu.Instance;
        menu.options();
        Assert.True(menu.Options.activeSelf && !menu.Mmenu.activeSelf);
        Assert.True(menu.Blue4.activeSelf && menu.Dark4.activeSelf && !menu.Blue3.activeSelf && !menu.Dark5.activeSelf);
        // With T and B both stored, tilt shows as the choice, and once S is added steering wins,
        // so S goes before T and T before B.
        Assert.Equal((5, 15, 5), (menu.steering.sizeDelta.x, menu.tilt.sizeDelta.x, menu.buttons.sizeDelta.x));
        PlayerPrefs.SetInt("S", 1);
        menu.options();
        Assert.Equal((15, 5, 5), (menu.steering.sizeDelta.x, menu.tilt.sizeDelta.x, menu.buttons.sizeDelta.x));
    }

    [Fact]
    public void J7_MenuControls_StoreOneHotChoice()
    {
        var menu = Menu();
        menu.Steering();
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("S"), PlayerPrefs.GetInt("T"), PlayerPrefs.GetInt("B")));
        Assert.Equal((15, 40), (menu.steering.sizeDelta.x, menu.steering.sizeDelta.y));
        menu.Tilt();
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("S"), PlayerPrefs.GetInt("T"), PlayerPrefs.GetInt("B")));
        // The selected button also grows in height: 40 for steering and 35 for tilt.
        Assert.Equal((5, 35), (menu.steering.sizeDelta.x, menu.tilt.sizeDelta.y));
        menu.Buttons();
        Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("S"), PlayerPrefs.GetInt("T"), PlayerPrefs.GetInt("B")));
        Assert.Equal((5, 15), (menu.tilt.sizeDelta.x, menu.buttons.sizeDelta.x));
    }

    [Fact]
    public void J8_VibrationAndVolume_FlipAndStore()
    {
        var menu = Menu();
        menu.vibration();
        Assert.Equal(0, PlayerPrefs.GetInt("vib"));
        Assert.True(menu.vibOff.activeSelf && !menu.vibOn.activeSelf);
        menu.vibration();
        Assert.Equal(1, PlayerPrefs.GetInt("vib"));
        menu.Volume();
        Assert.Equal(0, PlayerPrefs.GetInt("vol"));
        Assert.True(AudioListener.pause && menu.voloff.activeSelf);
        menu.Volume();
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void J9_Sensitivity_CyclesAndWrapsFiveToOne()
    {
        var menu = Menu();
        // A first run stores 3, so one press gives 4, and two more pass through 5 and wrap to 1.
        menu.Sensitivity();
        Assert.Equal(4, PlayerPrefs.GetInt("SC"));
        menu.Sensitivity();
        menu.Sensitivity();
        Assert.Equal(1, PlayerPrefs.GetInt("SC"));
        Assert.True(menu.Blue1.activeSelf && menu.Dark1.activeSelf && !menu.Blue5.activeSelf && !menu.Dark5.activeSelf);
    }

    [Fact]
    public void J10_MenuGears_StoreAllowGears()
    {
        var menu = Menu();
        menu.Manual_Gears();
        Assert.Equal(1, PlayerPrefs.GetInt("allowgears"));
        menu.Auto_Gears();
        Assert.Equal(0, PlayerPrefs.GetInt("allowgears"));
    }

    [Fact]
    public void J11_PrivacyPolicy_OpensItsUrl()
    {
        Menu().Privacypolicy();
        // Exactly one URL is opened, and it uses https.
        Assert.StartsWith("https://", Assert.Single(Host.Urls));
    }
}
