/*
 * Checks the effect and ad-helper components one at a time on objects built by Scenes.Make,
 * stepping the engine by frames or seconds and reading transforms, PlayerPrefs and whether objects
 * survive.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void J37_Rotor_SpinsAtItsClampedSpeed()
    {
        var rotor = Scenes.Make<HeliRotorController>("Rotor", r =>
        {
            r.RotateAxis = HeliRotorController.Axis.Y;
            r.transform.localEulerAngles = new Vector3(10, 0, 0);
        });
        rotor.rotorSpeed = 1500;
        Host.Frame();
        Assert.Equal(30, rotor.transform.localEulerAngles.y, 2);
        // Six times the speed must not give six times the turn.
        rotor.rotorSpeed = 9000;
        Host.Frame();
        // The first frame turned 30 degrees but this one adds only 60, so the speed is capped; x
        // staying at 10 shows only the chosen axis turns.
        Assert.Equal(90, rotor.transform.localEulerAngles.y, 2);
        Assert.Equal(10, rotor.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void J38_LookAt_TurnsTowardsTheTarget()
    {
        var look = Scenes.Make<LookAtTargetController>("Look", l => l.Target.position = new Vector3(10, 0, 0));
        Host.Frame();
        // A target on the +x axis is 90 degrees of yaw away, and with smoothing one frame covers
        // 12 percent of that gap.
        Assert.Equal(90 * 0.12f, look.transform.rotation.eulerAngles.y, 1);
        look.smooth = false;
        Host.Frame();
        Assert.Equal(1, (look.transform.rotation * Vector3.forward).x, 3);
        look.Target = null;
        look.transform.rotation = Quaternion.identity;
        Host.Frame();
        Assert.Equal(0, look.transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void J39_GreenParticles_RiseGrowAndLoop()
    {
        var particles = Scenes.Make<GreenParticles>("Green");
        Host.Frame();
        Assert.Equal(0.2f, particles.transform.localPosition.y, 3);
        Assert.Equal(1.04f, particles.transform.localScale.x, 3);
        Assert.Equal(1.08f, particles.transform.localScale.y, 3);
        // Starting near the top, one more frame crosses the loop point, and position and scale
        // return to their start values.
        particles.transform.localPosition = new Vector3(0, 28.4f, 0);
        Host.Frame();
        Assert.Equal(0, particles.transform.localPosition.y);
        Assert.Equal((1f, 3f, 1.5f), (particles.transform.localScale.x, particles.transform.localScale.y, particles.transform.localScale.z));
    }

    [Fact]
    public void J40_EffectCleanUp_OnceParticlesDie()
    {
        var effect = Scenes.Make<CFX_AutoDestructShuriken>("Effect");
        var kept = Scenes.Make<CFX_AutoDestructShuriken>("Kept", e => e.OnlyDeactivate = true);
        // The effect must still exist at 4.9 seconds and be gone by 5.6; the one marked
        // OnlyDeactivate is kept but switched off.
        Host.Run(4.9f);
        Assert.NotNull(Find("Effect"));
        Host.Run(0.7f);
        Assert.Null(Find("Effect"));
        Assert.True(effect == null);
        Assert.False(kept == null || kept.gameObject.activeSelf);
    }

    [Fact]
    public void J41_Water_BringsItsWaterBase()
    {
        Assert.NotNull(new GameObject("Water").AddComponent<GerstnerDisplace>().GetComponent<WaterBase>());
    }

    [Fact]
    public void J42_BannerManager_KeptOnceAcrossScenes()
    {
        Scenes.Start("Menu");
        Host.Platform = RuntimePlatform.Android;
        var first = Scenes.Make<Rectanglead_aa>("Banner", b => b.Android_AdmobAppId = "app id");
        // The private id field is read by reflection; the same setup after Host.Reset, without
        // setting Android again, leaves it null.
        var id = typeof(Rectanglead_aa).GetField("AdmobAppId", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal("app id", id.GetValue(first));
        var copy = Scenes.Make<Rectanglead_aa>("Banner copy");
        Host.Frame();
        // The second banner is removed within a frame, and the first one is still found after
        // Level1 loads.
        Assert.True(copy == null);
        Host.Load("Level1");
        Assert.Same(first, Object.FindObjectOfType<Rectanglead_aa>());
        Host.Reset();
        var plain = Scenes.Make<Rectanglead_aa>("Banner", b => b.Android_AdmobAppId = "app id");
        Assert.Null(id.GetValue(plain));
    }

    [Fact]
    public void J43_AdTestPanel_EachButtonSetsItsFlagOnce()
    {
        Scenes.Make<Buttons>("Buttons");
        Host.Clicks.Add("onPause");
        Host.Clicks.Add("DestroyBanner");
        Host.Frame(2);
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Pause"), PlayerPrefs.GetInt("Hide"), PlayerPrefs.GetInt("GameOver")));
        PlayerPrefs.SetInt("Pause", 0);
        // Once its key is cleared, a second click on the same label no longer sets it.
        Host.Clicks.Add("onPause");
        Host.Frame(2);
        Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
    }
}
