/*
 * Drives the game's trigger and timer scripts through scripted scenes and checks the objects,
 * PlayerPrefs keys, analytics events and scene changes they produce. Each test loads or builds its
 * scene through the GameTest helpers and sends Unity messages such as OnTriggerEnter straight to
 * the components, using bodies made by Body. It then steps time with Host.Run or Host.Frame. Timed
 * outcomes are pinned by asserting just before and just after a threshold, for example 1.9 then
 * 2.1 for the two-second parking hold. Park, Lights and Landing build fixtures reused by several
 * tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TriggerTests : GameTest
{
    /// <summary>
    /// Finds the scene's finalParkingCode, sets its two flags and calls FinalParking once per
    /// trigger. The tests below show that four calls bring up the parking sign, while three leave
    /// it hidden.
    /// </summary>
    static finalParkingCode Park(int triggers, bool nextHospital = false, bool heli = false)
    {
        var spot = Object.FindObjectOfType<finalParkingCode>();
        (spot.isNextHospital, spot.isHeli) = (nextHospital, heli);
        for (int i = 0; i < triggers; i++) spot.FinalParking();
        return spot;
    }

    /// <summary>
    /// Builds an AmbulanceLights and gives its four buttons an Image, because the tests read
    /// Image.enabled and Image.sprite from them.
    /// </summary>
    static AmbulanceLights Lights() => Scenes.Make<AmbulanceLights>("lights", l =>
    {
        foreach (var button in new[] { l.HandBrakeBtn, l.BrakeBtn, l.D, l.R }) button.AddComponent<Image>();
    });

    [Fact]
    public void J27_FinalParking_CompletesAfterTwoSecondsParked()
    {
        var ui = Level();
        var spot = Park(4);
        Assert.True(spot.parkingsign.activeSelf && !spot.arrowAnimWala.activeSelf);
        Host.Run(1.9f);
        // Leaving at 1.9, just short of the hold, hides the sign and brings the arrow back.
        spot.FinalPArkingOut();
        Assert.True(!spot.parkingsign.activeSelf && spot.arrowAnimWala.activeSelf);
        spot.FinalParking();
        // Re-entering restarts the hold rather than adding to it. 1.9 plus 1.9 is past two seconds
        // in total, yet the panel opens only once 2.1 have passed since re-entry.
        Host.Run(1.9f);
        Assert.False(ui.CompletePanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(ui.CompletePanel.activeSelf);
        // Completion writes 1 under key "1" at once, but the single level_complete_1 analytics
        // event is checked only after a further second.
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Host.Run(1);
        Assert.Single(Host.Analytics, e => e == "level_complete_1");
    }

    [Fact]
    public void J27_FinalParking_OutcomeByFlags()
    {
        Level();
        // Three calls leave the sign hidden even after three seconds; the fourth call below is
        // what starts the hold.
        var spot = Park(3);
        Host.Run(3);
        Assert.False(spot.parkingsign.activeSelf);
        spot.FinalParking();
        spot.nextDestination.SetActive(false);
        (spot.isNextHospital, spot.isHeli) = (true, true);
        Host.Run(2.1f);
        Assert.True(spot.parkingsign.activeSelf && !spot.nextDestination.activeSelf);
        spot.isHeli = false;
        Host.Frame();
        Assert.True(spot.nextDestination.activeSelf && spot.text.activeSelf && !spot.parkingsign.activeSelf && !spot.currentDestination.activeSelf);
        // A fresh level with only isHeli set shows nextpointer, hides currentHospitalSign and
        // leaves CompletePanel closed.
        Level();
        spot = Park(4, heli: true);
        Host.Run(2.1f);
        Assert.True(spot.nextpointer.activeSelf && !spot.currentHospitalSign.activeSelf && !GamePlayUI.Instance.CompletePanel.activeSelf);
    }

    [Fact]
    public void J27_FinalParking_HelicopterHandover()
    {
        var ui = Level();
        var spot = Object.FindObjectOfType<finalParkingCode>();
        spot.iamheli = true;
        spot.heli = Find("HelicopterModel");
        // The controller is disabled first so the end of the sequence can show that the handover
        // turns it back on.
        spot.heli.GetComponent<HelicopterController>().enabled = false;
        Park(4);
        // At 2.1 the first heli camera and door flag HDO are on, the timer has stopped and nothing
        // is found under "Camera". At 4.2 the second camera and patient replace the first camera.
        // At 8.7 the camera follows the helicopter at distance 40 and OH is set to 1.
        Host.Run(2.1f);
        Assert.True(spot.HeliCam1.activeSelf && spot.heliDoorAnim.GetBool("HDO") && !ui.timerBool && Find("Camera") == null);
        Host.Run(2.1f);
        Assert.True(spot.HeliPatient.activeSelf && spot.HeliCam2.activeSelf && !spot.HeliCam1.activeSelf);
        Host.Run(4.5f);
        Assert.Equal((1, 40f), (PlayerPrefs.GetInt("OH"), spot.camObj.distance));
        Assert.Same(spot.heli.transform, spot.camObj.playerCar);
        Assert.True(spot.heli.GetComponent<HelicopterController>().enabled && ui.timerBool && Find("Camera") != null);
        Assert.True(spot.heliDoorAnim.GetBool("HDC") && !spot.HeliPatient.activeSelf);
    }

    [Fact]
    public void J27_SceneFour_CompletesOnlyAfterThePlayerEnters()
    {
        // Level3 does not complete by itself after a second; it needs a Player body entering
        // Parking, then one frame.
        var ui = Level("Level3");
        Host.Run(1);
        Assert.False(ui.CompletePanel.activeSelf);
        Find("Parking").SendMessage("OnTriggerEnter", Body("Player"));
        Host.Frame();
        Assert.True(ui.CompletePanel.activeSelf);
    }

    [Fact]
    public void J28_PatientPickUp_FourTriggersHeldTwoSeconds()
    {
        var patient = Scenes.Make<patientIN>("Patient");
        var triggers = new isPARKED[4];
        for (int i = 0; i < 4; i++) triggers[i] = Scenes.Make<isPARKED>("isPARKED", t => t.patObj = patient);
        var ambulance = Body("Player");
        // ArrowOn is static, so it is reset before the triggers fire to keep earlier state from
        // deciding the result.
        patientIN.ArrowOn = false;
        foreach (var t in triggers) t.gameObject.SendMessage("OnTriggerEnter", ambulance);
        Host.Run(1.5f);
        // Leaving one of the four triggers at 1.5 restarts the hold. After re-entry 1.9 is not
        // enough and 2.1 is, so the earlier 1.5 does not count.
        triggers[0].gameObject.SendMessage("OnTriggerExit", ambulance);
        Host.Run(1);
        triggers[0].gameObject.SendMessage("OnTriggerEnter", ambulance);
        Host.Run(1.9f);
        Assert.False(patientIN.ArrowOn);
        Host.Run(0.2f);
        Assert.True(patientIN.ArrowOn);
    }

    [Fact]
    public void J29_Arrows_SwapOnceThePlayerIsThere()
    {
        Level("Level2");
        var arrows = Scenes.Make<Arrows_Crtl_script>("Arrows");
        Host.Frame();
        // In Level2 a stay with the Player hides Arrow1 but keeps the arrows object active. Once
        // ArrowOn is set, the next stay shows Arrow2 and deactivates the object.
        arrows.gameObject.SendMessage("OnTriggerStay", Body("Player"));
        Assert.True(!arrows.Arrow1.activeSelf && arrows.gameObject.activeSelf);
        patientIN.ArrowOn = true;
        arrows.Arrow2.SetActive(false);
        arrows.gameObject.SendMessage("OnTriggerStay", Body("Player"));
        Assert.True(arrows.Arrow2.activeSelf && !arrows.gameObject.activeSelf);
        Level("Level3");
        // In Level3 a single stay hides Arrow1, shows Arrow2 and deactivates the object.
        arrows = Scenes.Make<Arrows_Crtl_script>("Arrows", a => a.Arrow2.SetActive(false));
        Host.Frame();
        arrows.gameObject.SendMessage("OnTriggerStay", Body("Player"));
        Assert.True(!arrows.Arrow1.activeSelf && arrows.Arrow2.activeSelf && !arrows.gameObject.activeSelf);
    }

    [Fact]
    public void J30_RestartTrigger_ReloadsTheScene()
    {
        var ui = Level("Level6");
        var loader = Scenes.Make<LevelLoader>("Restart");
        // An Untagged body leaves the scene alone. A Player body reloads it, which destroys the
        // old GamePlayUI, so Unity's overloaded == reports it as null while Scene still reads
        // Level6.
        loader.gameObject.SendMessage("OnTriggerEnter", Body("Untagged"));
        Host.Frame();
        Assert.False(ui == null);
        loader.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Host.Frame();
        Assert.True(ui == null);
        Assert.Equal("Level6", Scene);
    }

    static Islanded Landing() => Scenes.Make<Islanded>("Landing", l =>
    {
        l.heli = Find("HelicopterModel");
        l.Ambulance = Scenes.Make<RCCCarControllerV2>("AMBULANCE 06 (1)").gameObject;
    });

    [Fact]
    public void J31_Landing_HandsOverToTheAmbulance()
    {
        var ui = Level();
        PlayerPrefs.SetInt("allowgears", 1);
        var lights = Lights();
        var landing = Landing();
        var chassis = Scenes.Child(landing.Ambulance, "Chassis");
        // Lists the six Chassis children in the order the test expects to find them in light1 to
        // light6.
        var second = new[] { "True", "True (1)", "True (2)", "True (3)", "False", "False (1)" }.Select(n => Scenes.Child(chassis, n)).ToArray();
        Host.Frame();
        var heli = Body("Heli", landing.heli);
        // Entry shows LandingSign and disables the helicopter's controller. By 4.6 the camera
        // target, side camera and LDO flag have moved to the ambulance, the timer has stopped and
        // AmbulanceLights points at the ambulance's car controller.
        landing.gameObject.SendMessage("OnTriggerEnter", heli);
        Assert.True(landing.LandingSign.activeSelf && !heli.GetComponent<HelicopterController>().enabled);
        Host.Run(4.6f);
        Assert.Same(landing.Ambulance.transform, landing.camObj.playerCar);
        Assert.True(!ui.timerBool && landing.AmbulanceSideCam.activeSelf && landing.ALD.GetBool("LDO") && !landing.MainCamera.activeSelf);
        Assert.Same(landing.Ambulance.GetComponent<RCCCarControllerV2>(), lights.carObj);
        // With manual gears the blinks go on with the second ambulance's lights, off ones included.
        Host.Run(5);
        Assert.Equal(second, new[] { lights.light1, lights.light2, lights.light3, lights.light4, lights.light5, lights.light6 });
        // After five more, the timer, camera button, main camera and LDC flag are back and AMB2 is
        // set. One further second hides the stretcher and disables the Islanded component itself.
        Assert.True(ui.timerBool && landing.CameraButton.activeSelf && landing.ALD.GetBool("LDC") && landing.MainCamera.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("AMB2"));
        Host.Run(1);
        Assert.True(!landing.Strecher.activeSelf && !landing.enabled);
    }

    [Fact]
    public void J31_Landing_LeavingRestartsAndSceneFiveCompletes()
    {
        Level();
        var landing = Landing();
        var heli = Body("Heli", landing.heli);
        landing.gameObject.SendMessage("OnTriggerEnter", heli);
        Host.Run(4);
        // Leaving at 4, before the handover at 4.6, hides the sign and re-enables the controller.
        // Re-entering and waiting another 4 still leaves playerCar null, so the countdown starts
        // over.
        landing.gameObject.SendMessage("OnTriggerExit", heli);
        Assert.True(!landing.LandingSign.activeSelf && heli.GetComponent<HelicopterController>().enabled);
        landing.gameObject.SendMessage("OnTriggerEnter", heli);
        Host.Run(4);
        Assert.Null(landing.camObj.playerCar);
        Assert.False(GamePlayUI.Instance.CompletePanel.activeSelf);
        // On Level4 a landing completes the level after 2.1 instead of handing over.
        var ui = Level("Level4");
        landing = Landing();
        landing.gameObject.SendMessage("OnTriggerEnter", Body("Heli", landing.heli));
        Host.Run(2.1f);
        Assert.True(ui.CompletePanel.activeSelf);
    }

    [Fact]
    public void J32_LandingCircle_HoldsTheHelicopterAndHintsThrottle()
    {
        Level("Level3");
        var circle = Scenes.Make<leCircTrigger>("Circle", c =>
        {
            c.Heli = Find("HelicopterModel");
            // The throttle starts at 0.5 and the hint starts hidden, so both changes can be seen.
            c.Throtle.AddComponent<Slider>().value = 0.5f;
            c.throtleDwn.SetActive(false);
        });
        // Entry sets ifnotinCircle, shows throtleDwn and freezes X and Z position, leaving Y and
        // rotation free. A stay with the throttle at zero hides the hint again.
        circle.gameObject.SendMessage("OnTriggerEnter", Body("Heli", circle.Heli));
        Assert.True(circle.Heli.GetComponent<HelicopterController>().ifnotinCircle && circle.throtleDwn.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, circle.Heli.GetComponent<Rigidbody>().constraints);
        circle.Throtle.GetComponent<Slider>().value = 0;
        circle.gameObject.SendMessage("OnTriggerStay", Body("Heli", circle.Heli));
        Assert.False(circle.throtleDwn.activeSelf);
    }

    [Fact]
    public void J33_Crash_WrecksOnceThenGameOver()
    {
        var ui = Level();
        PlayerPrefs.SetInt("vib", 1);
        // Sounds exists only so the crash can be seen switching it off.
        var sounds = new GameObject("Sounds");
        var wings = Scenes.Make<heliwingsCollider>("Wings", w => w.Heli = Find("HelicopterModel"));
        wings.Heli.transform.position = new Vector3(5, 30, 0);
        Host.Frame();
        // With vib set to 1, the first hit with a Buildings object does several things. It spawns
        // the wreck at the helicopter's x and y, hides the helicopter and Sounds, hands the camera
        // to the wreck, and plays one Blast clip with a vibration.
        wings.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Tower") { tag = "Buildings" }));
        var wreck = Find("DestroyedHeli(Clone)");
        var camera = Find("Camera");
        Assert.Equal((5f, 30f), (wreck.transform.position.x, wreck.transform.position.y));
        Assert.True(!wings.Heli.activeSelf && !sounds.activeSelf && !camera.GetComponent<RCCCarCamera>().enabled);
        Assert.Same(wreck.transform, camera.transform.parent);
        Assert.Same(wreck.transform, camera.GetComponent<RCCCarCamera>().playerCar);
        Assert.Equal(1, camera.GetComponent<CameraShake>().shake);
        Assert.Equal("Blast", Assert.Single(wreck.GetComponent<AudioSource>().Played).name);
        Assert.Contains("Vibrate", Host.Handheld);
        // Renaming the first wreck lets the next Find show that a Water hit spawns no second
        // wreck.
        wreck.name = "first wreck";
        wings.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Sea") { tag = "Water" }));
        Assert.Null(Find("DestroyedHeli(Clone)"));
        // Game over opens between 1.9 and 2.1 after the crash.
        Host.Run(1.9f);
        Assert.False(ui.GameOverPanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(ui.GameOverPanel.activeSelf);
    }

    [Fact]
    public void J34_Intro_ThenAccidentViewSwapsHelicopters()
    {
        Level("Level7");
        var intro = Scenes.Make<HeliAnimScript>("Intro", h =>
        {
            // The Animator starts disabled and realhelicptr starts hidden, so the intro's switches
            // can be observed.
            h.Helicopter.AddComponent<Animator>().enabled = false;
            h.player.AddComponent<Rigidbody>();
            h.realhelicptr.SetActive(false);
        });
        // At start the intro camera is active and the player's body is fully frozen; the
        // helicopter animator starts by 3.1.
        Assert.True(intro.HeliViewCmera.activeSelf && !intro.MainCamera.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, intro.player.GetComponent<Rigidbody>().constraints);
        Host.Run(3.1f);
        Assert.True(intro.Helicopter.GetComponent<Animator>().enabled);
        // The heliAccidentview body frees the player. 1.1 later the cameras swap, and 2 more swap
        // the animated helicopter for realhelicptr and leave Distin_1 at a y of exactly 91.47.
        intro.gameObject.SendMessage("OnTriggerEnter", Body("heliAccidentview"));
        Assert.Equal(RigidbodyConstraints.None, intro.player.GetComponent<Rigidbody>().constraints);
        Host.Run(1.1f);
        Assert.True(!intro.HeliViewCmera.activeSelf && intro.MainCamera.activeSelf && intro.Helicopter.activeSelf);
        Host.Run(2);
        Assert.True(!intro.Helicopter.activeSelf && intro.realhelicptr.activeSelf);
        Assert.Equal(91.47f, intro.Distin_1.transform.position.y);
    }

    [Fact]
    public void J35_Helipad_AnimatesWhenThePlayerEnters()
    {
        var pad = Scenes.Make<heli_pad_anim>("Pad", p => p.HeliPad.AddComponent<Animator>().enabled = false);
        // Only a Player body starts the pad animation; a Heli body leaves it off.
        pad.gameObject.SendMessage("OnTriggerEnter", Body("Heli"));
        Assert.False(pad.HeliPad.GetComponent<Animator>().enabled);
        pad.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(pad.HeliPad.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void J36_AmbulanceLights_ManualGearsAndLights()
    {
        Level();
        PlayerPrefs.SetInt("allowgears", 1);
        var lights = Lights();
        Host.Frame();
        // With allowgears at 1 the gear buttons show, the hand brake image is on and the brake
        // image is off.
        Assert.True(lights.Gear_btns.activeSelf && lights.HandBrakeBtn.GetComponent<Image>().enabled && !lights.BrakeBtn.GetComponent<Image>().enabled);
        // The lights alternate: at 1.02 light1 is on and light5 off, and at 2.04 it is the
        // reverse.
        Host.Run(1.02f);
        Assert.True(lights.light1.activeSelf && !lights.light5.activeSelf);
        Host.Run(1.02f);
        Assert.True(!lights.light1.activeSelf && lights.light5.activeSelf);
        // gear toggles. The first call selects R, setting the lever flag and car reverse and
        // giving R the RHig sprite. The second call returns to D.
        lights.gear();
        Assert.True(lights.lever.GetBool("R") && !lights.lever.GetBool("D") && lights.carObj.reverse);
        Assert.Same(lights.RHig, lights.R.GetComponent<Image>().sprite);
        lights.gear();
        Assert.True(lights.lever.GetBool("D") && !lights.carObj.reverse);
        // Auto_Gears stores 0 and hides the buttons; holding Escape for a frame then loads Menu.
        lights.Auto_Gears();
        Assert.True(PlayerPrefs.GetInt("allowgears") == 0 && !lights.Gear_btns.activeSelf);
        Host.HeldKeys.Add(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void J36_AmbulanceLights_AutoCapsSpeed()
    {
        Level();
        // allowgears is not set by this test, so automatic mode caps maxspeed at 50 and keeps the
        // gear buttons hidden.
        var lights = Lights();
        Host.Frame();
        Assert.Equal(50, lights.carObj.maxspeed);
        Assert.False(lights.Gear_btns.activeSelf);
    }
}
