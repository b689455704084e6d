/*
 * Draws five debug buttons with immediate-mode GUI; a click only sets a bool, and Update then
 * writes the matching PlayerPrefs key as 1 on the next frame, guarded by a per-key flag so the
 * write happens once.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	bool onPause;
	bool onGameOver;
	bool onLevelClear;
	bool rewardVideo;
	bool DestroyBanner;


	/// <summary>
	/// Each flag starts true and is cleared after its key is written, so each key is written at
	/// most once for the life of this component.
	/// </summary>
	bool buttonFlag = true;
	bool pauseFlag = true;
	bool gameOverFlag = true;
	bool levelClearFlag = true;
	bool rewardVideoFlag = true;
	bool hideFlag = true;

	/// <summary>
	/// Read once in Start, so resizing or rotating the screen doesn't move the buttons.
	/// </summary>
	float screenWidth;
	float screenHeight;

	// Use this for initialization
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (onPause) {
			if(pauseFlag)
			{
				PlayerPrefs.SetInt ("Pause", 1);
				pauseFlag = false;
			}
		}
		if (onGameOver) {
			if(gameOverFlag)
			{
				PlayerPrefs.SetInt ("GameOver", 1);
				gameOverFlag = false;
			}
		}
		if (onLevelClear) {
			if(levelClearFlag)
			{
				PlayerPrefs.SetInt ("LevelClear", 1);
				levelClearFlag = false;
			}
		}
		if (rewardVideo) {
			if(rewardVideoFlag)
			{
				// The key contains a space, so any reader must use this exact string.
				PlayerPrefs.SetInt ("Reward Video", 1);
				rewardVideoFlag = false;
			}
		
		}
		if (DestroyBanner) {
			if(hideFlag)
			{
				PlayerPrefs.SetInt ("Hide", 1);
				hideFlag = false;
			}
		
		}
	}
	void OnGUI(){
		if (buttonFlag) {
			// Rects are fractions of the cached screen size: on 1920x1080 this one sits at x 768,
			// y 216, 384 wide and 192 high, since height also scales by screenWidth.
			if (GUI.Button (new Rect (screenWidth * 0.40f, screenHeight * 0.20f, screenWidth * 0.20f, screenWidth * 0.10f), "onPause")) {
				onPause = true;
			}
			if (GUI.Button (new Rect (screenWidth * 0.40f, screenHeight * 0.40f, screenWidth * 0.20f, screenWidth * 0.10f), "onGameOver")) {
				onGameOver = true;
			}
			if (GUI.Button (new Rect (screenWidth * 0.40f, screenHeight * 0.60f, screenWidth * 0.20f, screenWidth * 0.10f), "onLevelClear")) {
				onLevelClear = true;
			}
			if (GUI.Button (new Rect (screenWidth * 0.40f, screenHeight * 0.80f, screenWidth * 0.20f, screenWidth * 0.10f), "rewardVideo")) {
				rewardVideo = true;
			}
			// Placed in a left column at 5% of the width, on the same row as rewardVideo.
			if (GUI.Button (new Rect (screenWidth * 0.05f, screenHeight * 0.80f, screenWidth * 0.20f, screenWidth * 0.10f), "DestroyBanner")) {
				DestroyBanner = true;
			}

		
				
		}
	}
}
