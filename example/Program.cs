/*
 * Plays a session through Host with a local gift-switch server running. It opens the splash and
 * steps frames until the menu loads, then calls the menu's Play, Normal and lev1. On the level it
 * sends four FinalParking messages, runs 2.1 seconds, returns to the menu and answers the
 * unlock-all reward request with success. Each step prints state read back from PlayerPrefs, the
 * active scene, singletons and Host's records. Scenes.GiftSwitchUrl must be set before
 * Scenes.Start, as building the splash copies it into HttpData.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part from the splash to a completed first level and back, and
/// prints what the scripts computed at each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        using var server = new GiftSwitchServer("open");
        Scenes.GiftSwitchUrl = server.Url;
        Scenes.Start("Splash");
        Host.Frame();
        Console.WriteLine("Splash: giftSwitch from the server = " + AndrToJava.Instance.giftSwitch);

        int frames = 1;
        // frames starts at 1 for the frame above; the 500 cap ends the loop if the menu never
        // loads.
        for (; SceneManager.GetActiveScene().name != "Menu" && frames < 500; frames++) Host.Frame();
        Host.Frame();
        Console.WriteLine("Menu loaded after " + frames + " frames; first-run prefs: " +
            string.Join(", ", new[] { "vib", "vol", "SC", "OT", "B" }.Select(k => k + " " + PlayerPrefs.GetInt(k))));

        MainMenu.Instance.Play();
        MainMenu.Instance.Normal();
        MainMenu.Instance.lev1();
        Host.Frame();
        Console.WriteLine("Loaded " + SceneManager.GetActiveScene().name);

        // Start runs first in a frame, so this frame starts the objects built by the load at the
        // end of the previous one.
        Host.Frame();
        var parking = GameObject.Find("Parking");
        for (int i = 0; i < 4; i++) parking.SendMessage("FinalParking");
        // Math.Round(2.1 / 0.02) gives 105 frames of 0.02 s each.
        Host.Run(2.1f);
        Console.WriteLine("Level complete: panel " + GamePlayUI.Instance.CompletePanel.activeSelf + ", key \"1\" = " +
            PlayerPrefs.GetInt("1") + ", analytics " + string.Join(" ", Host.Analytics));

        GamePlayUI.Instance.MainMenu();
        Host.Frame(2);
        Console.WriteLine("Back in the " + SceneManager.GetActiveScene().name + ": lock 1 hidden " + !MainMenu.Instance.lockArray[1].activeSelf);

        MainMenu.Instance.onLockAllLevel();
        Console.WriteLine("Activity asked: " + Host.Activity.Last() + " (reward type " + AndrToJava.Instance.rewardType + ")");
        GameObject.Find("AndrToJava").SendMessage("rewardVedioCab", "success");
        Console.WriteLine("Unlock all: locks 1-15 hidden " + Enumerable.Range(1, 15).Count(i => !MainMenu.Instance.lockArray[i].activeSelf) + " of 15");
    }
}
