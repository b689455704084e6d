using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects each scene holds, as the engine does when it loads the scene. Scenes are
/// not written: each object gets what its scripts look up.
/// </summary>
public static class Scenes
{
    // Where HttpData posts, as the splash scene sets it.
    public static string GiftSwitchUrl;

    /// <summary>
    /// Resets the engine and opens the scene. Past the splash, the Android bridge that the splash
    /// scene keeps is there already.
    /// </summary>
    public static void Start(string scene)
    {
        Host.Reset();
        Host.SceneLoaded = Build;
        if (scene != "Splash")
        {
            Make<AndrToJava>("AndrToJava");
            Host.Frame();
        }
        Host.Load(scene);
    }

    static void Build(Scene scene)
    {
        if (scene.name == "Splash")
        {
            Make<HttpData>("AndrToJava", http =>
            {
                http.gameObject.AddComponent<AndrToJava>();
                http.giftSwitchUrl = GiftSwitchUrl;
            });
            Make<SplashScene>("Splash");
            return;
        }
        Make<AdsCallerManager>("AdsCallerManager");
        if (scene.name == "Menu")
        {
            Make<MainMenu>("MainMenu", menu =>
            {
                menu.lockArray = Enumerable.Range(0, 17).Select(i => new GameObject("lock" + i)).ToArray();
                menu.LoadingScrn = Make<loadingScript>("LoadingScrn").gameObject;
                foreach (var screen in new[] { menu.ModeScreen, menu.SelectionScreen, menu.normal, menu.challenge, menu.Options, menu.ratePop, menu.ModeInfoPanel })
                    screen.SetActive(false);
            });
            return;
        }
        var car = Make<RCCCarControllerV2>("AMBULANCE 06", c =>
        {
            c.tag = "Player";
            c.gameObject.AddComponent<Rigidbody>();
            c.gameObject.AddComponent<RewindObjectsTimeKeeper>();
        });
        var heli = Make<HelicopterController>("HelicopterModel", h =>
        {
            h.tag = "Heli";
            h.gameObject.AddComponent<Rigidbody>();
        });
        Make<RCCCarCamera>("Camera", c =>
        {
            c.gameObject.AddComponent<Camera>();
            c.gameObject.AddComponent<CameraShake>();
            c.playerCar = car.transform;
        });
        Make<GamePlayUI>("Canvas", ui =>
        {
            Child(ui.gameObject, "Text").AddComponent<Text>();
            Child(Child(ui.gameObject, "Rewind_Reward_Panel"), "Ads_Not_Avaiabl");
            Child(ui.gameObject, "Camera");
            ui.RewindObj = new[] { car.GetComponent<RewindObjectsTimeKeeper>() };
            ui.RewindRigidBody = new[] { car.GetComponent<Rigidbody>(), heli.GetComponent<Rigidbody>() };
            ui.timer = 120;
            foreach (var panel in new[] { ui.pausePanel, ui.GameOverPanel, ui.CompletePanel }) panel.SetActive(false);
        });
        Make<finalParkingCode>("Parking", spot => spot.parkingsign.SetActive(false));
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Builds an object holding T, fills T's unset public objects, lets setup finish it, then
    /// activates it as a scene load does.
    /// </summary>
    public static T Make<T>(string name, Action<T> setup = null) where T : Component
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        var component = obj.AddComponent<T>();
        Fill(component);
        setup?.Invoke(component);
        obj.SetActive(true);
        return component;
    }

    // Sets each unset public GameObject or Component field to a new object named after the field.
    public static void Fill(object component)
    {
        foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            if (field.GetValue(component) != null || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))) continue;
            var obj = new GameObject(field.Name);
            field.SetValue(component, type == typeof(GameObject) ? obj : typeof(Transform).IsAssignableFrom(type) ? obj.transform : obj.AddComponent(type));
        }
    }
}
