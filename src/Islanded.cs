/*
 * Runs a timed hand-over from helicopter to ambulance once an object tagged Heli stays inside this
 * trigger. OnTriggerEnter starts the timer and freezes the helicopter's controller, and
 * OnTriggerExit undoes both. Update then switches cameras, canvases, door animator bools and the
 * ambulance in stages at 4.5, 6.5, 9.5 and 10.5 seconds. The GamePlayUI on the object named Canvas
 * is shared state: its timerBool is cleared at the first stage and set again at the third.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Islanded : MonoBehaviour {

	public bool timerBool;
	/// <summary>
	/// Seconds spent inside the trigger; reset to 0 on exit, so a helicopter that leaves early
	/// restarts the whole sequence from the first stage.
	/// </summary>
	float timer;
	public GameObject heli,Ambulance,FakeAmbulance;
	public RCCCarCamera camObj;
	public GameObject checkPoints,HeliArrow,currentPointer,nexPointer,DestinationNext,LandingSign,Canvas1,Canvas2,MainCamera,AmbulanceSideCam,AmbulanceBackCam,Strecher;
	public Animator ALD;
	public Animator ARD;
	GameObject lights;
	public GameObject CameraButton;


	// Use this for initialization
	void Start () {
	timer = 0;
	MainCamera = GameObject.Find ("Camera");
	lights = GameObject.Find ("lights");
}
	
	// Update is called once per frame
	void Update () {

		if (timerBool == true) {
			timer += Time.deltaTime;
			// The stage checks are cumulative, not exclusive, so a passed stage's block runs again
			// every frame and later blocks must stay below earlier ones to override them. At timer
			// 10, for example, the first three blocks all run in one frame, and the doors end with
			// LDC and RDC true and MainCamera active.
			if (timer > 4.5f) {
				Debug.Log ("timer is land ed is > 4.5");
				GameObject.Find ("Canvas").GetComponent<GamePlayUI> ().timerBool = false ;
				MainCamera.SetActive (false);
				AmbulanceSideCam.SetActive (true);
				ALD.SetBool ("LDO", true);
				ARD.SetBool ("RDO", true);
				ALD.SetBool ("LDC", false);
				ARD.SetBool ("RDC", false);
				Canvas1.SetActive (false);
				Canvas2.SetActive (true);
				checkPoints.SetActive (false);
				HeliArrow.SetActive (false);
				FakeAmbulance.SetActive (false);
				Ambulance.SetActive (true);
				camObj.playerCar = Ambulance.transform;
				camObj.distance = 16f;
				camObj.height = 8f;
				heli.GetComponent<HelicopterController> ().enabled = false;
				currentPointer.SetActive (false);
				nexPointer.SetActive (true);
				DestinationNext.SetActive (true);
				MainCamera.GetComponent<Camera> ().farClipPlane = 200f;

				lights.GetComponent<AmbulanceLights> ().carObj = Ambulance.GetComponent<RCCCarControllerV2>();
				lights.GetComponent<AmbulanceLights> ().ChangeLights();

			}
			if (timer > 6.5f) {

				AmbulanceSideCam.SetActive (false);
				Strecher.SetActive (true);
				AmbulanceBackCam.SetActive (true);
			}
			if (timer > 9.5f) {
				ALD.SetBool ("LDO", false);
				ARD.SetBool ("RDO", false);
				ALD.SetBool ("LDC", true);
				ARD.SetBool ("RDC", true);
				MainCamera.SetActive (true);
				AmbulanceBackCam.SetActive (false);
				GameObject.Find ("Canvas").GetComponent<GamePlayUI> ().timerBool = true ;
				CameraButton.SetActive (true);
				PlayerPrefs.SetInt ("AMB2", 1);

			}
			if (timer > 10.5f) {
				Strecher.SetActive (false);
				// Disabling the component stops Update, which ends the per-frame repeats of every
				// stage.
				GetComponent<Islanded> ().enabled = false;
			}
		}
	}
	void OnTriggerEnter(Collider a)
	{
		if (a.gameObject.tag == "Heli") {
			timerBool = true;
			LandingSign.SetActive (true);
			a.gameObject.GetComponent<HelicopterController> ().enabled = false;
			Invoke ("level4comp" ,2f);
		}
	}
	void OnTriggerExit(Collider a)
	{
		if (a.gameObject.tag == "Heli") {
			timerBool = false;
			LandingSign.SetActive (false);
			a.gameObject.GetComponent<HelicopterController> ().enabled = true;
			timer = 0 ;
		}
	}

	void level4comp()
	{
		// Completes the level only when the active scene's build index is 5; in any other scene
		// the delayed call does nothing.
		if (SceneManager.GetActiveScene ().buildIndex == 5) {
			GameObject.Find ("Canvas").GetComponent<GamePlayUI> ().levComp ();
		}
	}
}
