/*
 * Base for all test classes: it gives each test a fresh engine tied to a shared local gift-switch
 * server, plus helpers to start a scene and run its first frame, find objects, give them a tagged
 * collider and send callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is static state: each test starts from a reset engine.
public abstract class GameTest
{
    /// <summary>
    /// Static, so one server answering open serves every test.
    /// </summary>
    protected static readonly GiftSwitchServer Server = new GiftSwitchServer("open");

    protected GameTest()
    {
        Host.Reset();
        Scenes.GiftSwitchUrl = Server.Url;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static MainMenu Menu()
    {
        Scenes.Start("Menu");
        Host.Frame();
        return MainMenu.Instance;
    }

    protected static GamePlayUI Level(string scene = "Level1")
    {
        Scenes.Start(scene);
        Host.Frame();
        return GamePlayUI.Instance;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    // Something with a collider, as a trigger sees it.
    protected static Collider Body(string tag, GameObject obj = null)
    {
        obj = obj ?? new GameObject(tag);
        obj.tag = tag;
        return obj.GetComponent<Collider>() ?? obj.AddComponent<Collider>();
    }

    /// <summary>
    /// Calls the named method on the AndrToJava object through SendMessage, with success as the
    /// default message.
    /// </summary>
    protected static void Answer(string method, string msg = "success") => Find("AndrToJava").SendMessage(method, msg);
}
