/*
 * Watches a parking spot: FinalParking and FinalPArkingOut keep a count of contacts, and when it
 * reaches 4 the spot counts as occupied and Update starts a timer. After more than 2 seconds
 * parked, the isNextHospital, isHeli and iamheli flags pick one outcome: finish the level, reveal
 * the next destination, reveal it with a pointer, or play a timed helicopter boarding cutscene
 * that ends by handing the camera and controls to the helicopter. The scene with build index 4
 * starts already parked, and there the level can complete only after a Player enters this object's
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class finalParkingCode : MonoBehaviour
{
    public GameObject parkingsign;
    /// <summary>
    /// Raised by FinalParking and lowered by FinalPArkingOut; the spot is occupied only when a
    /// FinalParking call lands it on exactly 4.
    /// </summary>
    public int parkingVAlue;
    float parkedTimer;
    bool isParked;
    public GameObject arrowAnimWala;
    public bool isNextHospital;
    public bool isHeli;
    public bool iamheli;
    public GameObject currentDestination;
    public GameObject nextDestination;
    public GameObject text;
    public RCCCarCamera camObj;
    public GameObject canvas2;
    public GameObject canvas1;
    public GameObject ambualce;
    public GameObject nextpointer;
    public GameObject heli;
    public GameObject currentHospitalSign;
    public GameObject city;
    public GameObject checkPoints;
    public GameObject ArrowHeli;
    public GameObject HeliPointer;
    GameObject mainCamera;
    bool heliSequence;
    float heliTimer;
    public GameObject HeliCam1;
    public GameObject HeliCam2;
    public Animator heliDoorAnim;
    public GameObject HeliPatient;
    public GameObject Minimapcam;
    GameObject canvasCamera;
    public GameObject Calibration;
    bool flag;
    bool canCompleteLevel;
    void Start()
    {
        mainCamera = GameObject.Find("Camera");
        canvasCamera = GameObject.Find("Canvas/Camera");
        // Scene 4 starts with parkedTimer at 2.5, so Update's 2-second check passes on the first
        // frame. heliTimer starts at 7, past every cutscene threshold, so an iamheli spot goes
        // straight to the handover step. canCompleteLevel stays false until OnTriggerEnter.
        if (SceneManager.GetActiveScene().buildIndex != 4)
        {
            parkedTimer = 0;
        }
        else
        {
            heliTimer = 7;
            heliSequence = true;
            parkedTimer = 2.5f;
            isParked = true;
        }
        // For every other scene this block overrides the fields: nothing is parked, all timers are
        // zero, and the level is allowed to complete.
        if (SceneManager.GetActiveScene().buildIndex != 4)
        {
            parkedTimer = 0;
            heliTimer = 0;
            heliSequence = false;
            isParked = false;
            canCompleteLevel = true;
        }

    }

    void Update()
    {
        if (isParked)
        {
            parkedTimer += Time.deltaTime;
            // Past 2 seconds, the chosen branch runs again on every frame until the vehicle leaves
            // the spot; the level completes only once.
            if (parkedTimer > 2)
            {

                // The branches are tested in order, so when isNextHospital and iamheli are both
                // set the next-hospital branch wins. When no flag is set, canCompleteLevel lets
                // levComp run once even though this branch is reached on every frame.
                if (!isNextHospital && !isHeli && !iamheli)
                {
                    if (canCompleteLevel)
                    {
                        GameObject.Find("Canvas").GetComponent<GamePlayUI>().levComp();
                        canCompleteLevel = false;
                    }
                }
                else if (isNextHospital && !isHeli)
                {
                    nextDestination.SetActive(true);
                    text.SetActive(true);
                    parkingsign.SetActive(false);
                    currentDestination.SetActive(false);
                }
                else if (isHeli && !isNextHospital)
                {
                    currentDestination.SetActive(false);
                    nextDestination.SetActive(true);
                    nextpointer.SetActive(true);
                    parkingsign.SetActive(false);
                    text.SetActive(true);
                    currentHospitalSign.SetActive(false);
                }
                else if (!isHeli && !isNextHospital && iamheli)
                {
                    // heliTimer only starts counting once parkedTimer passes 2. Camera 2 and the
                    // patient therefore appear about 4 seconds after the spot is occupied, the
                    // door closes after about 7, and control passes to the helicopter after about
                    // 8.5.
                    heliSequence = true;
                    if (heliSequence)
                    {
                        canvasCamera.SetActive(false);
                        GameObject.Find("Canvas").GetComponent<GamePlayUI>().timerBool = false;
                        // The minimap camera stays on during the cutscene only in build indices 8
                        // and 9.
                        if (SceneManager.GetActiveScene().buildIndex == 8 || SceneManager.GetActiveScene().buildIndex == 9)
                        {
                            Minimapcam.SetActive(true);
                        }
                        else
                        {
                            Minimapcam.SetActive(false);
                        }
                        mainCamera.SetActive(false);
                        ambualce.SetActive(false);
                        canvas1.SetActive(false);
                        currentDestination.SetActive(false);
                        HeliCam1.SetActive(true);
                        // The two animator bools are always set as opposites: here the first is on
                        // and the second off, and they swap once heliTimer passes 5.
                        heliDoorAnim.SetBool("HDO", true);
                        heliDoorAnim.SetBool("HDC", false);
                        heliTimer += Time.deltaTime;
                        if (heliTimer > 2)
                        {
                            HeliCam1.SetActive(false);
                            HeliPatient.SetActive(true);
                            HeliCam2.SetActive(true);


                        }
                        if (heliTimer > 5)
                        {
                            heliDoorAnim.SetBool("HDO", false);
                            heliDoorAnim.SetBool("HDC", true);
                        }
                        if (heliTimer > 6.5)
                        {
                            HeliCam2.SetActive(false);
                            mainCamera.SetActive(true);
                            // The follow camera is retargeted onto the helicopter and pulled back
                            // to distance 40 and height 10.
                            heli.GetComponent<HelicopterController>().enabled = true;
                            camObj.playerCar = heli.transform;
                            camObj.distance = 40;
                            camObj.height = 10;
                            canvas2.SetActive(true);
                            nextpointer.SetActive(false);
                            nextDestination.SetActive(false);
                            city.SetActive(true);
                            checkPoints.SetActive(true);
                            ArrowHeli.SetActive(true);
                            HeliPointer.SetActive(true);
                            parkingsign.SetActive(false);
                            HeliPatient.SetActive(false);
                            // The gameplay timer that was stopped at the start of the cutscene is
                            // turned back on in every scene except build index 4.
                            if (SceneManager.GetActiveScene().buildIndex != 4)
                            {
                                GameObject.Find("Canvas").GetComponent<GamePlayUI>().timerBool = true;
                            }
                            // Stores 1 under the PlayerPrefs key "OH".
                            PlayerPrefs.SetInt("OH", 1);
                            heliSequence = false;

                        }

                    }

                }

            }
        }

    }
    /// <summary>
    /// Each contact calls this once. Only the call that makes the count exactly 4 marks the spot as
    /// parked, shows the sign and hides the arrow, so a fifth call changes nothing visible.
    /// </summary>
    public void FinalParking()
    {

        parkingVAlue++;
        if (parkingVAlue == 4)
        {
            isParked = true;
            parkingsign.SetActive(true);
            arrowAnimWala.SetActive(false);
        }
    }

    /// <summary>
    /// A single exit clears the parked state and resets the timer, so the 2-second wait starts
    /// over. Since the count only drops by one, one more FinalParking call brings it back to 4 and
    /// parks again.
    /// </summary>
    public void FinalPArkingOut()
    {
        parkingVAlue--;
        isParked = false;
        parkedTimer = 0;
        parkingsign.SetActive(false);
        arrowAnimWala.SetActive(true);
    }
    /// <summary>
    /// Only in build index 4: a collider tagged Player re-enables completion, which Start leaves
    /// false in that scene.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (other.tag == "Player")
            {
                canCompleteLevel = true;
            }

        }
    }
}
