/*
 * Runs one level's in-game screen: a countdown timer shown as mm:ss, pause and resume, the
 * game-over and level-complete panels, control-scheme switching, and a rewind mode driven by a
 * slider. Results of rewarded ads are read each frame from the PlayerPrefs key "RewardWacthed" and
 * applied either as 30 extra seconds or as a rewind, depending on timeReward. Freezing relies on
 * Time.timeScale = 0 plus muted audio, and every scene change sets timeScale back to 1 first.
 * Rewind state is shared through OnTenter1's static rewindBool and Rewindcounter. Update freezes
 * play when rewindBool is set, and RewindPlayClick clears it and schedules DElayPlay to release
 * physics 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GamePlayUI : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, not Awake, so callers running before this object's Start cannot rely on
	/// it; Start itself calls through it after assigning.
	/// </summary>
	public static GamePlayUI Instance;
	
	public Text testText;
	public GameObject pausePanel, GameOverPanel, CompletePanel;
	GameObject txt;
	/// <summary>
	/// Seconds remaining; its starting value comes from the serialized field and it only counts
	/// down while timerBool is true.
	/// </summary>
	public float timer;
	public bool timerBool;
	/// <summary>
	/// Recomputed from timer on every Update.
	/// </summary>
	public int mins, secs, msecs;
	bool timerfunbool;
	/// <summary>
	/// True while play runs normally; false during rewind, when the slider value drives each
	/// RewindObj's indexVal.
	/// </summary>
	public bool SaveLastPos;
	public RewindObjectsTimeKeeper[] RewindObj;
	public Rigidbody[] RewindRigidBody;
    public Slider slider;
    public GameObject RewindSliderBtn;
    public GameObject RewindPlayBtn;

	public GameObject RewardPanel,reward_ad_unavailable;

    public GameObject RewindPanel,REwind_reward_unavlbl;

    /// <summary>
    /// Set once the extra-time reward has been granted in this level.
    /// </summary>
    bool timer_reward_called;
	/// <summary>
	/// Selects what a successful reward applies to: true gives extra time, false gives a rewind;
	/// YES_Rewind_Click sets it false and nothing in this class sets it true.
	/// </summary>
	public bool timeReward;

    /// <summary>
    /// Stops the rewind reward from being granted more than once per level instance.
    /// </summary>
    bool RewindPanelcalled;

    public GameObject Loading_panel;
    Rectanglead_aa ad_ref;
    AdsCallerManager ad_caller;
    bool bannerShown;
    /// <summary>
    /// Keeps levComp from setting LvlCompleteAdCallDB twice; it is cleared only when
    /// playServicesCheck is 1.
    /// </summary>
    bool SetCompleteCall = true;

    void Start () {
		Instance = this;
        // FindObjectOfType returns null when no such object exists; ShowBanner_Func checks ad_ref
        // for that.
        ad_ref =(Rectanglead_aa) FindObjectOfType(typeof(Rectanglead_aa));
        ad_caller =(AdsCallerManager) FindObjectOfType(typeof(AdsCallerManager));
        Loading_panel.SetActive(true);
        // GameObject.Find only returns active objects, so these panels must be active at scene
        // start or the fields end up null.
        RewindPanel = GameObject.Find ("Canvas/Rewind_Reward_Panel");
        REwind_reward_unavlbl = GameObject.Find("Canvas/Rewind_Reward_Panel/Ads_Not_Avaiabl");
        PlayerPrefs.SetInt("Hilighter",1);
        RewardPanel.SetActive(false);
        timerfunbool = true;
		Debug.Log ("here");
		// Makes the level start at normal speed whatever timeScale earlier screens left behind.
		Time.timeScale = 1;
        txt = GameObject.Find("Canvas/Text");
    	timerBool = true;
		// With OH at 0, the pause, resume and end methods act on "AMBULANCE 06"; with AMB2 at 0
		// they skip the second ambulance unless other code sets it to 1.
		PlayerPrefs.SetInt("OH",0);
		slider.minValue = 1;
		SaveLastPos = true;
		PlayerPrefs.SetInt("AMB2",0);

		Scene CurrentScene = SceneManager.GetActiveScene();
		// Build index 4 starts with the clock stopped and audio paused.
		if(CurrentScene.buildIndex==4)
		{
			AudioListener.pause = true;
			timerBool = false;
		}
        AudioListener.volume = 1;
        // Puts rewind into its idle state: buttons hidden, slider at 298, rewindBool cleared, and
        // physics release scheduled for 1.5 s later.
        GamePlayUI.Instance.RewindPlayClick();
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
        AndrToJava.Instance.showInsertAD();
    }

	void Update () {
		// Value 1 means the ad was watched and 2 means it was unavailable; the key is reset to 0
		// after handling, so each result is applied once.
		if(PlayerPrefs.GetInt("RewardWacthed")==1)
		{
			if(timeReward)
			{
				
				// For example, a timer that ran out at 0 becomes 30 and shows 00:30; timeScale is
				// restored because the timeout froze the game while the offer was shown.
				timer=timer+30;
				Debug.Log ("here");
				Time.timeScale = 1;
				RewardPanel.SetActive (false);
				
				timer_reward_called = true;
				timerfunbool = true;
			}
			else   //Reward for Rewind
			{
                if(!RewindPanelcalled)
                {
                    // Update's rewind block further down sees rewindBool on the same frame and
                    // freezes play with the slider shown.
                    OnTenter1.Rewindcounter =2;
                    OnTenter1.rewindBool = true;
                    Debug.Log("here");
                    Time.timeScale = 1;
                    Debug.Log("rewindBool_" + OnTenter1.rewindBool + " _ Rewindcounter" + OnTenter1.Rewindcounter);
                    RewindPanelcalled = true;
                }
				
				// Hidden on every success, even when the rewind was already granted.
				RewindPanel.SetActive (false);
			}
			
			PlayerPrefs.SetInt("RewardWacthed",0);
		}
		else if(PlayerPrefs.GetInt("RewardWacthed")==2)
		{
            if (timeReward)
            {
                reward_ad_unavailable.SetActive(true);
            }
            else
            {
                REwind_reward_unavlbl.SetActive(true);
            }
			// When no ad is available, the level ends just as if the player had declined.
			GameOver();
			PlayerPrefs.SetInt("RewardWacthed",0);
		Debug.Log("here");
		}
		
        if (timerBool == true)
        {
            timer -= Time.deltaTime;
        }
        
        // Example: timer 125.37 gives mins 2, secs 5, msecs 37, shown as "02:05".
        mins = ((int)timer / 60);
        secs = ((int)timer % 60);
        msecs = (int)(timer * 100) % 100;
        txt.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", mins, secs);
        
        // timerfunbool makes each timeout fire once; the +30 s reward arms it again. If that reward
        // was already used, the next timeout goes straight to GameOver.
        if (timer <= 0 && timerfunbool ==true)
        {
           timerfunbool = false;
          
            if(!timer_reward_called)
            {
                // Only when playServicesCheck is 1 is the extra-time offer shown, with the game
                // frozen until it is answered; otherwise the level fails at once.
                if (PlayerPrefs.GetInt("playServicesCheck") == 1)
                {
                    RewardPanel.SetActive(true);
                    Time.timeScale = 0; 
                }
                else
                {
                    GameOver();
                }
            }
            else
            {
                GameOver();
            }
            
        }
		// During rewind the slider is read every frame and floored, so 150.7 sends index 150 to
		// every RewindObj.
		if(SaveLastPos==false)
		{
			for (int i=0;i< RewindObj.Length;i++)
			{
				RewindObj[i].indexVal = Mathf.FloorToInt(slider.value);
			}
		}
		// This runs once per rewind, because SaveLastPos turns false right here; only
		// RewindRigidBody[1] is frozen, so the array needs at least two entries.
		if(OnTenter1.rewindBool==true && SaveLastPos==true)
		{
			RewindSliderBtn.SetActive(true);
			RewindPlayBtn.SetActive(true);
			Time.timeScale = 0;
			RewindRigidBody[1].constraints = RigidbodyConstraints.FreezeAll;
			SaveLastPos = false;
		}
	}
	public void RewindPlayClick()
	{
		Time.timeScale = 1;
        // Scene 4 keeps its audio paused until timer_Start starts the clock.
        if (timerBool)
        {
            AudioListener.pause = false;
        }
        RewindSliderBtn.SetActive(false);
		RewindPlayBtn.SetActive(false);
		// Invoke runs on scaled time, so the 1.5 s only pass once timeScale is back to 1, as set
		// above; until then SaveLastPos stays false and the slider still drives the indices.
		Invoke ("DElayPlay",1.5f);
		// The slider range becomes 1 to 298, with its value at the maximum.
		slider.maxValue = 298;
		slider.value = 298;
        Debug.Log("save last pos rewind play back"+SaveLastPos);
        OnTenter1.rewindBool = false;
    }
	public	void DElayPlay()
	{
		for (int i=0;i< RewindRigidBody.Length;i++)
		{
			// Calling GetComponent<Rigidbody> on a Rigidbody returns that same component.
			RewindRigidBody[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
        // Returns Update to normal play, so a later rewindBool can start another rewind.
        SaveLastPos = true;
        Debug.Log("save last pos" + SaveLastPos);
	}

    public void Pause()
    {
        AndrToJava.Instance.showInsertAD();
        if (PlayerPrefs.GetInt("playServicesCheck") == 1)
        {
            // The flag is left in PlayerPrefs for other code to read.
            PlayerPrefs.SetInt("PauseAdCallDB", 1);
        }
        timerBool = false;
        pausePanel.SetActive(true);
		if(PlayerPrefs.GetInt("OH")==0)
		{
        	// Pause, Resume, GameOver, levComp and the control-scheme methods each call
        	// SteeringOnoff on the same ambulances, under the same OH and AMB2 conditions.
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
		AudioListener.volume = 0;

        // With timeScale at 0, deltaTime is 0, so physics and all scaled waits stop along with the
        // timer.
        Time.timeScale = 0;
    }

    public void MainMenu()
    {
        Time.timeScale = 1;
		Debug.Log ("here");
        // LoadScene finishes at the end of the frame, so the lines below still run on this object;
        // OnDisable then stops its coroutines and pending invokes.
        SceneManager.LoadScene("Menu");
		AudioListener.volume = 1;
		StartCoroutine(Load());
		// Clears the static OnTenter1.rewindBool, which would otherwise carry over into the next
		// scene.
		RewindPlayClick();
		Loading_panel.SetActive(true);
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }

    public void Resume()
    {
        timerBool = true;
        pausePanel.SetActive(false);
        Time.timeScale = 1;
		if(PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
		AudioListener.volume = 1;
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
        Debug.Log("here");
        Debug.Log("ShowBanner ;;;" + bannerShown);
    }

    public void Restart()
    {
        Time.timeScale = 1;
        int bIndex = SceneManager.GetActiveScene().buildIndex;

        // Reloads the current level by its own build index.
        SceneManager.LoadScene(bIndex);
		AudioListener.volume = 1;
		StartCoroutine(Load());
		RewindPlayClick();
		Loading_panel.SetActive(true);

        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }

    public void GameOver()
    {
        AndrToJava.Instance.showInsertAD();

        if (PlayerPrefs.GetInt("playServicesCheck") == 1)
        {
            PlayerPrefs.SetInt("LvlFailedAdCallDB", 1);
        }
        if (PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}

		Time.timeScale = 0;
        GameOverPanel.SetActive(true);
	AudioListener.volume = 0;
	Debug.Log(AudioListener.volume + "AudioListener.volume");
	
        // Setting bannerShown to true ends the HideBanner_Func loop at its next check.
        ShowBanner_Func();
        bannerShown = true;
        // Level numbers are build index minus one, so build index 5 sends "level_failed_4".
        int currentScene = SceneManager.GetActiveScene().buildIndex - 1;
        string m_analyticsLogicEvent = "level_failed_" + currentScene.ToString();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level_num_", currentScene);
        Analytics.CustomEvent(m_analyticsLogicEvent, parameters);
        Analytics.CustomEvent("LevelFailedScreen");
    }

    public void levComp()
    {

        Scene CurrentScene = SceneManager.GetActiveScene();
        int currentScene = CurrentScene.buildIndex-1;
        // Marks the level as completed under a key that is its number as text, for example "4".
        PlayerPrefs.SetInt(""+currentScene,1);
		if(SetCompleteCall)
		{
			 if (PlayerPrefs.GetInt("playServicesCheck") == 1)
            {
                PlayerPrefs.SetInt("LvlCompleteAdCallDB", 1);
				 SetCompleteCall = false;
            }
		}
       
	   if(PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
        Time.timeScale = 0;
        CompletePanel.SetActive(true);
		AudioListener.volume = 0;
	Debug.Log(AudioListener.volume + "AudioListener.volume");
        ShowBanner_Func();
        bannerShown = true;
        string m_analyticsLogicEvent = "level_complete_" + currentScene.ToString();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level_num_", currentScene);
        Analytics.CustomEvent(m_analyticsLogicEvent, parameters);
        Analytics.CustomEvent("LevelCompleteScreen");
    }    

    public void Next()
    {
		Debug.Log ("here");
        Time.timeScale = 1;
		AudioListener.volume = 1;
	Debug.Log(AudioListener.volume + "AudioListener.volume");
        Scene CurrentScene = SceneManager.GetActiveScene();
        // Build index 17 is treated as the last level and goes back to "Menu"; any other index
        // loads the next one, for example 6 loads 7.
        if(CurrentScene.buildIndex != 17)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }

		RewindPlayClick();
		Loading_panel.SetActive(true);

        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }

    public void Steering()
    {
        // Choosing a control scheme from the pause panel also restarts the countdown.
        timerBool = true;

        // S, T and B are stored one-hot, with exactly one set to 1, to record the chosen scheme.
        PlayerPrefs.SetInt("S", 1);
        PlayerPrefs.SetInt("T", 0);
        PlayerPrefs.SetInt("B", 0);
		if(PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SetControlAgain();
		}
        if (PlayerPrefs.GetInt("OH") == 0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SetControlAgain();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
		 // In these build indices an object named "HelicopterModel" with a HelicopterController
		 // must exist, or GetComponent is called on null.
		 if (SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 9 || SceneManager.GetActiveScene().buildIndex == 11 || SceneManager.GetActiveScene().buildIndex == 13  || SceneManager.GetActiveScene().buildIndex == 15 )
            {
               GameObject.Find("HelicopterModel").GetComponent<HelicopterController>().SetControlsAgain();
            }
        pausePanel.SetActive(false);
        Time.timeScale = 1;
		AudioListener.volume = 1;
		Debug.Log ("here");
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }

    /// <summary>
    /// Same as Steering, but it records the tilt scheme (T = 1).
    /// </summary>
    public void Tilt()
    {
        timerBool = true;

        PlayerPrefs.SetInt("S", 0);
        PlayerPrefs.SetInt("T", 1);
        PlayerPrefs.SetInt("B", 0);
		if(PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SetControlAgain();	
		}
		if (PlayerPrefs.GetInt("OH") == 0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();	
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SetControlAgain();	
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
        if (SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 9 || SceneManager.GetActiveScene().buildIndex == 11 || SceneManager.GetActiveScene().buildIndex == 13  || SceneManager.GetActiveScene().buildIndex == 15 )
            {
                GameObject.Find("HelicopterModel").GetComponent<HelicopterController>().SetControlsAgain();
            }
        pausePanel.SetActive(false);
		Debug.Log ("here");
        Time.timeScale = 1;
		AudioListener.volume = 1;
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }

    /// <summary>
    /// Same as Steering, but it records the touch-button scheme (B = 1).
    /// </summary>
    public void Touchbuttons()
    {
        timerBool = true;

        PlayerPrefs.SetInt("S", 0);
        PlayerPrefs.SetInt("T", 0);
        PlayerPrefs.SetInt("B", 1);
		if(PlayerPrefs.GetInt("OH")==0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SetControlAgain();
		}
        if (PlayerPrefs.GetInt("OH") == 0)
		{
        	GameObject.Find("AMBULANCE 06").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SetControlAgain();	
		}
		if(PlayerPrefs.GetInt("AMB2")==1)
		{
			GameObject.Find("AMBULANCE 06 (1)").GetComponent<RCCCarControllerV2>().SteeringOnoff();
		}
         if (SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 9 || SceneManager.GetActiveScene().buildIndex == 11 || SceneManager.GetActiveScene().buildIndex == 13  || SceneManager.GetActiveScene().buildIndex == 15 )
            {
                GameObject.Find("HelicopterModel").GetComponent<HelicopterController>().SetControlsAgain();
            }
        pausePanel.SetActive(false);
        Time.timeScale = 1;
		AudioListener.volume = 1;
		Debug.Log ("here");
        StartCoroutine(HideBanner_Func());
        bannerShown = false;
    }
   
	public void NO_Click()
	{
        RewindPanel.SetActive (false);
        RewardPanel.SetActive (false);
		GameOver ();


	}

	public void YES_Click()
	{
        // Update applies the extra time once RewardWacthed becomes 1 while timeReward is true.
        AndrToJava.Instance.rewardType = "time";
        AndrToJava.Instance.showRewardAD();
    }

	public void YES_Rewind_Click()
	{
		PlayerPrefs.SetInt("RewardAdCallDB",1);
		// Routes the next RewardWacthed result to the rewind branch in Update.
		timeReward = false;
    }

    public void timer_Start()
    {
        // Starts the clock and audio held back in build index 4.
        timerBool = true;
        AudioListener.pause = false;
    }

	IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedSmall);
		Handheld.StartActivityIndicator();
		// Starts the Android activity indicator and ends after a zero-second wait.
		yield return new WaitForSeconds(0);
	}
    /// <summary>
    /// Every 3 s of scaled time it starts a fresh copy of itself while bannerShown is false, so
    /// each call adds one chain and the chains pause while timeScale is 0.
    /// </summary>
    IEnumerator HideBanner_Func()
    {
        Debug.Log("Startcorotin ;;;" + bannerShown);
        yield return new WaitForSeconds(3f);
        if (!bannerShown)
        {
            StartCoroutine(HideBanner_Func());
        }
    }
    public void ShowBanner_Func()
    {
        // Nothing happens when no Rectanglead_aa was found in Start.
        if (ad_ref != null)
        {
            ad_ref.RequestBanner();
        }
    }
    private void OnDisable()
    {
        // Stops a pending DElayPlay and any banner loops when the object is disabled or destroyed
        // by a scene load.
        CancelInvoke();
        StopAllCoroutines();
    }
}
