/*
 * Drives the main menu: panel navigation, level loading and options kept in PlayerPrefs. Start
 * restores saved state into the UI (lock icons, gear ticks, vibration, volume and sensitivity) and
 * writes first-run defaults. The public methods are handlers that switch panels, load scenes, or
 * toggle and save settings. Scene loads start a device activity indicator through Load, and Start
 * stops any indicator still running when the menu opens. A self-restarting coroutine hides the
 * banner every three seconds until OnDisable stops all coroutines and pending invokes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {


	/// <summary>
	/// Assigned in Start, so it stays null until the menu's first frame.
	/// </summary>
	public static MainMenu Instance;

	public GameObject Mmenu,ModeScreen,SelectionScreen,normal,challenge;
	public RectTransform steering, tilt, buttons;
	public GameObject Options, vibOn, vibOff;
	bool vibEnabled;
	public GameObject volon, voloff;
	bool volEnabled;
	public GameObject Blue1,Blue2,Blue3,Blue4,Blue5,Dark1,Dark2,Dark3,Dark4,Dark5;
	/// <summary>
	/// Sensitivity step from 1 to 5, loaded from the SC key and saved back by Sensitivity.
	/// </summary>
	int sensitivityLevel;
	/// <summary>
	/// Indexed by level number. Start never touches index 0 and uses index 16, so the array needs
	/// at least 17 entries.
	/// </summary>
	public GameObject[] lockArray;
	public AudioSource music;
	public GameObject auto_tick,manual_tick;
	public GameObject playbtn_hilighter,modbtn_hilighter,lvl1btn_hilighter;
	public GameObject LoadingScrn;
	public GameObject ModeInfoPanel;

	AdsCallerManager ad_caller;
	public GameObject ratePop;



	// Use this for initialization
	void Start () {



		Instance = this;
		
		// Looked up by type each time the menu starts. When no AdsCallerManager exists, every
		// banner call is skipped.
		ad_caller = (AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));
		if (ad_caller != null) {
			ad_caller.HideBanner();
		}
		StartCoroutine(hideSimplebanner());

		// Stops the indicator that Load started before the previous scene change.
		Handheld.StopActivityIndicator ();
		LoadingScrn.SetActive (true);

		// systemMemorySize is in megabytes, so devices with more than 1 GB get quality level 2 and
		// the rest get level 0.
		if (SystemInfo.systemMemorySize > 1024) {
			QualitySettings.SetQualityLevel (2);
		} else {
			QualitySettings.SetQualityLevel (0);
		}

		// A missing Hilighter key reads as 0, so this branch also runs when the key was never set.
		// It shows the highlighters and defaults the control scheme to buttons. Buttons is invoked
		// after 7 seconds and writes the same values again.
		if (PlayerPrefs.GetInt ("Hilighter") == 0) {
			playbtn_hilighter.SetActive (true);
			modbtn_hilighter.SetActive (true);
			lvl1btn_hilighter.SetActive (true);
			Invoke ("Buttons", 7f);
			PlayerPrefs.SetInt ("S", 0);
			PlayerPrefs.SetInt ("T", 0);
			PlayerPrefs.SetInt ("B", 1);
		}
		if (PlayerPrefs.GetInt ("allowgears") == 1) {
			auto_tick.SetActive (false);
			manual_tick.SetActive (true);
		} else {
			auto_tick.SetActive (true);
			manual_tick.SetActive (false);
		}
		music.Play ();

		// Keys "1" to "15" hold 1 for unlocked levels, and each match hides the lock at the same
		// index.
		for (int i = 1; i <= 15; i++) {
			if (PlayerPrefs.GetInt (i.ToString ()) == 1) {
				lockArray [i].SetActive (false);
			}
		}
		// Index 16 is unlocked by the same "6" key as index 6.
		if (PlayerPrefs.GetInt ("6") == 1) {
			lockArray [16].SetActive (false);
		}

		// OT marks that first-run defaults were written. Until then, vibration and volume are on,
		// sensitivity is 3 and the button scheme is selected.
		if (PlayerPrefs.GetInt ("OT") == 0) {
		
			PlayerPrefs.SetInt ("vib", 1);
			PlayerPrefs.SetInt ("vol", 1);
			PlayerPrefs.SetInt ("SC", 3);
			PlayerPrefs.SetInt ("OT", 1);
			PlayerPrefs.SetInt ("B", 1);
		}
		sensitivityLevel = PlayerPrefs.GetInt ("SC");


		// Any stored value other than 1 counts as off and is rewritten as 0, so the key ends up
		// holding only 0 or 1.
		if (PlayerPrefs.GetInt ("vib") == 1) {
			vibEnabled = true;
			vibOn.SetActive (true);
			vibOff.SetActive (false);
			PlayerPrefs.SetInt ("vib", 1);
		} else {
			vibEnabled = false;
			vibOn.SetActive (false);
			vibOff.SetActive (true);
			PlayerPrefs.SetInt ("vib", 0);
		}
		if (PlayerPrefs.GetInt ("vol") == 1) {
			volEnabled = true;
			volon.SetActive (true);
			voloff.SetActive (false);
			PlayerPrefs.SetInt ("vol", 1);
			// AudioListener.pause mutes all audio, including the music started above.
			AudioListener.pause = false;
		} else {
			volEnabled = false;
			volon.SetActive (false);
			voloff.SetActive (true);
			PlayerPrefs.SetInt ("vol", 0);
			AudioListener.pause = true;
		}

	}


	/// <summary>
	/// Runs before Start when the object becomes active, and again each time it is re-enabled.
	/// </summary>
	public  void OnEnable(){
		AndrToJava.Instance.showInsertAD();
	}



	// Update is called once per frame
	void Update () {

	}

	public void Play(){
		Mmenu.SetActive (false);
		ModeScreen.SetActive (true);

	}

	public void ModeBack(){
		Mmenu.SetActive (true);
		ModeScreen.SetActive (false);

	}

	public void Normal(){
		SelectionScreen.SetActive (true);
		normal.SetActive (true);

	}
	public void Challenge(){
		SelectionScreen.SetActive (true);
		challenge.SetActive (true);

	}

	public void LevelBack(){
		SelectionScreen.SetActive (false);
		challenge.SetActive (false);
		normal.SetActive (false);
		ModeScreen.SetActive (true);


	}
	/// <summary>
	/// LoadScene takes effect at the end of the frame, so the coroutine and the loading screen
	/// started after it still run before the menu is unloaded.
	/// </summary>
	public void lev1(){
		SceneManager.LoadScene ("Level1");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);
	}
	public void lev2(){
		// Method names and scene names differ here: lev2 loads Level9 and lev3 loads Level2, so
		// buttons must be wired by the scene they should open.
		SceneManager.LoadScene ("Level9");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);
	}
	public void lev2B(){
		SceneManager.LoadScene ("Level9B");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

		
	}

	public void lev3(){
		SceneManager.LoadScene ("Level2");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void lev4(){
		SceneManager.LoadScene ("Level3");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void lev5(){
		SceneManager.LoadScene ("Level4");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}

	public void lev6(){
		SceneManager.LoadScene ("Level14");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}

	public void lev7(){
		SceneManager.LoadScene ("Level15");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}



	/// <summary>
	/// Challenge levels alternate between two ranges, Level5 to Level8 and Level10 to Level13:
	/// Clev1 opens Level5, Clev2 opens Level10, and so on.
	/// </summary>
	public void Clev1(){
		SceneManager.LoadScene ("Level5");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev2(){
		SceneManager.LoadScene ("Level10");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev3(){
		SceneManager.LoadScene ("Level6");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev4(){
		SceneManager.LoadScene ("Level11");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev5(){
		SceneManager.LoadScene ("Level7");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}

	public void Clev6(){
		SceneManager.LoadScene ("Level12");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev7(){
		SceneManager.LoadScene ("Level8");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}
	public void Clev8(){
		SceneManager.LoadScene ("Level13");
		StartCoroutine (Load ());
		LoadingScrn.SetActive (true);

	}

	public void options(){
		Options.SetActive (true);
		Mmenu.SetActive (false);
		// sensitivityLevel holds 1 to 5. Any other value leaves every highlight as it was.
		if (sensitivityLevel == 1) {
			Blue1.SetActive (true);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (true);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
		} else if (sensitivityLevel == 2) {
			Blue1.SetActive (false);
			Blue2.SetActive (true);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (true);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
		} else if (sensitivityLevel == 3) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (true);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (true);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
		} else if (sensitivityLevel == 4) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (true);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (true);
			Dark5.SetActive (false);
		} else if (sensitivityLevel == 5) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (true);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (true);
		}
		// The flags are checked in the order S, T, B, and only the first one set to 1 is enlarged.
		// If none is 1, the three sizes stay as they were.
		if (PlayerPrefs.GetInt ("S") == 1) {
			
			steering.sizeDelta = new Vector2 (15, 40);
			tilt.sizeDelta = new Vector2 (5, 20);
			buttons.sizeDelta = new Vector2 (5, 20);
		
		} else if (PlayerPrefs.GetInt ("T") == 1) {
			
			steering.sizeDelta = new Vector2 (5, 20);
			tilt.sizeDelta = new Vector2 (15, 35);
			buttons.sizeDelta = new Vector2 (5, 20);
		
		} else if (PlayerPrefs.GetInt ("B") == 1) {
		
			steering.sizeDelta = new Vector2 (5, 20);
			tilt.sizeDelta = new Vector2 (5, 20);
			buttons.sizeDelta = new Vector2 (15, 40);
		
		}
	}


	public void OptionBack(){
		Options.SetActive (false);
		Mmenu.SetActive (true);
	}

	/// <summary>
	/// Each of the three scheme handlers sets its own flag to 1 and the other two to 0, which keeps
	/// the S, T, B check in options unambiguous.
	/// </summary>
	public void Steering(){
		steering.sizeDelta = new Vector2 (15, 40);
		tilt.sizeDelta = new Vector2 (5, 20);
		buttons.sizeDelta = new Vector2 (5, 20);
		PlayerPrefs.SetInt ("S", 1);
		PlayerPrefs.SetInt ("T", 0);
		PlayerPrefs.SetInt ("B", 0);
	}
	public void Tilt(){
		steering.sizeDelta = new Vector2 (5, 20);
		tilt.sizeDelta = new Vector2 (15, 35);
		buttons.sizeDelta = new Vector2 (5, 20);
		PlayerPrefs.SetInt ("S", 0);
		PlayerPrefs.SetInt ("T", 1);
		PlayerPrefs.SetInt ("B", 0);
	}
	public void Buttons(){
		steering.sizeDelta = new Vector2 (5, 20);
		tilt.sizeDelta = new Vector2 (5, 20);
		buttons.sizeDelta = new Vector2 (15, 40);
		PlayerPrefs.SetInt ("S", 0);
		PlayerPrefs.SetInt ("T", 0);
		PlayerPrefs.SetInt ("B", 1);
	}

	public void vibration(){
		// The field is flipped first, and the branch then shows the matching icon and saves 1 or
		// 0.
		vibEnabled = !vibEnabled;
		if (vibEnabled) {
			vibEnabled = true;
			vibOn.SetActive (true);
			vibOff.SetActive (false);
			PlayerPrefs.SetInt ("vib", 1);
		} else {
			vibEnabled = false;
			vibOn.SetActive (false);
			vibOff.SetActive (true);
			PlayerPrefs.SetInt ("vib", 0);
		}
	}


	public void Volume(){
		volEnabled = !volEnabled;
		if (volEnabled) {
			volEnabled = true;
			volon.SetActive (true);
			voloff.SetActive (false);
			PlayerPrefs.SetInt ("vol", 1);
			AudioListener.pause = false;
		} else {
			volEnabled = false;
			volon.SetActive (false);
			voloff.SetActive (true);
			PlayerPrefs.SetInt ("vol", 0);
			AudioListener.pause = true;
		}
	}

	public void Sensitivity(){
		// Cycles from 1 to 5. At 5 the increment gives 6, which wraps to 1, and a starting value
		// of 0 gives 1. Every branch saves the new level to SC.
		sensitivityLevel++;
		if (sensitivityLevel > 5 ) {
			sensitivityLevel = 1;
		}
		if (sensitivityLevel == 1) {
			Blue1.SetActive (true);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (true);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
			PlayerPrefs.SetInt ("SC", sensitivityLevel);
		} else if (sensitivityLevel == 2) {
			Blue1.SetActive (false);
			Blue2.SetActive (true);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (true);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
			PlayerPrefs.SetInt ("SC", sensitivityLevel);
		} else if (sensitivityLevel == 3) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (true);
			Blue4.SetActive (false);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (true);
			Dark4.SetActive (false);
			Dark5.SetActive (false);
			PlayerPrefs.SetInt ("SC", sensitivityLevel);
		} else if (sensitivityLevel == 4) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (true);
			Blue5.SetActive (false);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (true);
			Dark5.SetActive (false);
			PlayerPrefs.SetInt ("SC", sensitivityLevel);
	} else if (sensitivityLevel == 5) {
			Blue1.SetActive (false);
			Blue2.SetActive (false);
			Blue3.SetActive (false);
			Blue4.SetActive (false);
			Blue5.SetActive (true);
			Dark1.SetActive (false);
			Dark2.SetActive (false);
			Dark3.SetActive (false);
			Dark4.SetActive (false);
			Dark5.SetActive (true);
			PlayerPrefs.SetInt ("SC", sensitivityLevel);
		}

	}


	public void Manual_Gears(){
		// Only the saved flag changes here. The auto and manual ticks are refreshed from it the
		// next time Start runs.
		PlayerPrefs.SetInt ("allowgears", 1);
	}

	public void Auto_Gears(){
		PlayerPrefs.SetInt ("allowgears", 0);
	}
	public void Privacypolicy(){
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https%3A//play.google.com/store/apps/details?id=com.velnerel.helicopter.ambulance.rescue911i%26hl=en");
	}
	public void MOdeLock_Click(){
		// Shows the info panel for 3 seconds. modeinfoOff checks that the panel is still active
		// before hiding it.
		ModeInfoPanel.SetActive (true);
		Invoke ("modeinfoOff", 3f);
	}

	public void modeinfoOff(){
		if (ModeInfoPanel.activeInHierarchy == true) {
			ModeInfoPanel.SetActive (false);
		}
	}
	public void showRate(){
		ratePop.SetActive (true);
	}
	public void closeRate(){
		ratePop.SetActive (false);
	}

	public void onLockAllLevel(){		
		// rewardType is assigned before the reward ad is requested, so the value is already in
		// place when the request is made.
		AndrToJava.Instance.rewardType ="level";
		AndrToJava.Instance.showRewardAD ();
	}

	/// <summary>
	/// Hides the banner, then starts a fresh copy of itself after 3 seconds and ends. The chain
	/// runs until StopAllCoroutines in OnDisable.
	/// </summary>
	IEnumerator hideSimplebanner()
	{
		if (ad_caller != null) {
			ad_caller.HideBanner ();
		}
		yield return new WaitForSeconds(3f);
		StartCoroutine(hideSimplebanner());
	}

	/// <summary>
	/// Starts the device's activity indicator for the scene change, and Start in the next menu
	/// visit stops it. The zero-second wait only suspends the coroutine once.
	/// </summary>
	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedSmall);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds(0f);
	
	}

	void OnDisable()
	{
		// Cancels the pending Buttons and modeinfoOff invokes and stops the banner loop along with
		// any Load coroutine when the menu is disabled.
		CancelInvoke ();
		StopAllCoroutines ();
	}

}
