/*
 * Keeps one instance of this component alive across scene loads and, on Android only, takes the
 * banner ad ids from the inspector fields. The handlers take (sender, EventArgs) so they can be
 * attached to ad events; each logs the event, and the loaded handler also records that a banner
 * has loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Rectanglead_aa : MonoBehaviour
{
    public static Rectanglead_aa _instance;


    string AdmobAppId;
    string AdmobBannerAdId;

    [Header("Android Ad id's")]
    [SerializeField]
    public string Android_AdmobAppId;
    [SerializeField]
    public string Android_AdmobBannerAdId;


    bool BannerLoadedBool;

    void Awake()
    {
        // On any other platform AdmobAppId and AdmobBannerAdId keep their default null.
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAppId = Android_AdmobAppId;
            AdmobBannerAdId = Android_AdmobBannerAdId;


        }

        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A later copy, such as one placed in a newly loaded scene, removes its whole
            // GameObject, not just this component.
            if (this != _instance)
            {

                Destroy(this.gameObject);
            }
        }
    }
 
    void Start()
    {   
      
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
     
        }
    }

    public void RequestBanner()
    {
     
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
        // The flag makes the loaded branch run once, even if the event fires again.
        if (!BannerLoadedBool)
        {
     
            BannerLoadedBool = true;
        }
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");

    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");

       

    }

   




}
