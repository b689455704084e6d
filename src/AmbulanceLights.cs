/*
 * Drives an ambulance's gear UI, blinking lights and Escape-to-menu handling, with the PlayerPrefs
 * key "allowgears" choosing between manual mode (1) and automatic mode (0). Start reads the key
 * once to lay out the buttons. Update reads it every frame, so the lights blink only in manual
 * mode. gear cycles the shared Gear field between 1 (reverse) and 2 (drive) and notifies the car
 * controller. Manual_Gears and Auto_Gears rewrite the key and the button layout at runtime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AmbulanceLights : MonoBehaviour {
    /// <summary>
    /// Seconds since the last light toggle; Update resets it to 0 after each flip, so the lights
    /// change about once per second.
    /// </summary>
    float time;
    public GameObject light1, light2, light3, light4, light5, light6;
    bool isRed;
    public RCCCarControllerV2 carObj;
    /// <summary>
    /// 1 means reverse and 2 means drive; manual mode starts at 2, and gear() wraps 2 + 1 back to
    /// 1.
    /// </summary>
    int Gear;
    public Animator lever;
    public GameObject D, R;
    public Sprite Ddim, DHig;
    public Sprite Rdim, RHig;
    public GameObject Gear_btns, HandBrakeBtn, BrakeBtn, Autobtn, manualbtn;
    public GameObject Handbrake_Side, HandBrake_Mid;



   

    void Start () {

        // A missing key reads as 0, which gives automatic mode; any stored value other than 0 or 1
        // matches neither branch and leaves the UI as laid out in the scene.
        if (PlayerPrefs.GetInt("allowgears") == 1)
        {
            Gear_btns.SetActive(true);
            HandBrakeBtn.GetComponent<Image>().enabled = true;
            BrakeBtn.GetComponent<Image>().enabled = false;
            Gear = 2;
            isRed = false;
            Autobtn.SetActive(false);
            manualbtn.SetActive(true);
            HandBrakeBtn.GetComponent<RectTransform>().position = Handbrake_Side.GetComponent<RectTransform>().position;
        }

        else if (PlayerPrefs.GetInt("allowgears") == 0)
        {
            Gear_btns.SetActive(false);
            HandBrakeBtn.GetComponent<Image>().enabled = false;
            BrakeBtn.GetComponent<Image>().enabled = true;
            Autobtn.SetActive(true);
            manualbtn.SetActive(false);
            carObj.maxspeed = 50;
            HandBrakeBtn.GetComponent<RectTransform>().position = HandBrake_Mid.GetComponent<RectTransform>().position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey stays true on every frame the key is held, so LoadScene may be requested on
        // several frames before the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
        time += Time.deltaTime;

        // time keeps growing in automatic mode, so after Manual_Gears switches modes the lights
        // toggle on the next frame.
        if (PlayerPrefs.GetInt("allowgears") == 1 && time > 1)
        {
            // Example: isRed is false and time is 1.02, so isRed becomes true, lights 1–4 turn on,
            // 5–6 turn off and time returns to 0. The second check then sees true and does
            // nothing, so only one branch runs per toggle.
            isRed = !isRed;
            if (isRed == true)
            {
                light1.SetActive(true);
                light2.SetActive(true);
                light3.SetActive(true);
                light4.SetActive(true);
                light5.SetActive(false);
                light6.SetActive(false);
                time = 0;
            }

            if (isRed == false)
            {
                light1.SetActive(false);
                light2.SetActive(false);
                light3.SetActive(false);
                light4.SetActive(false);
                light5.SetActive(true);
                light6.SetActive(true);
                time = 0;
            }
        }
    }


    public void gear()
    {

        if (PlayerPrefs.GetInt("allowgears") == 1)
        {
            // Example: Gear 2 becomes 3 and wraps to 1 (reverse); Gear 1 becomes 2 (drive).
            Gear = Gear + 1;

            if (Gear > 2)
            {
                Gear = 1;
            }

            if (Gear == 1)
            {
                // The Animator bools D and R are set as a pair so only one lever state is active,
                // and the sprites highlight the selected letter.
                lever.SetBool("D", false);
                lever.SetBool("R", true);
                D.GetComponent<Image>().sprite = Ddim;
                R.GetComponent<Image>().sprite = RHig;
            }

            else if (Gear == 2)
            {
                lever.SetBool("D", true);
                lever.SetBool("R", false);
                D.GetComponent<Image>().sprite = DHig;
                R.GetComponent<Image>().sprite = Rdim;
            }

            // DorR is called on every press in manual mode, after the lever and sprites are
            // updated; no Gear value is passed to it.
            carObj.DorR();
        }
    }

    public void ChangeLights()
    {
        if (PlayerPrefs.GetInt("allowgears") == 1)
        {
            // Transform.Find also sees inactive children, so the lights the blink has switched off
            // are found too.
            Transform chassis = GameObject.Find("AMBULANCE 06 (1)/Chassis").transform;
            light1 = chassis.Find("True").gameObject;
            light2 = chassis.Find("True (1)").gameObject;
            light3 = chassis.Find("True (2)").gameObject;
            light4 = chassis.Find("True (3)").gameObject;
            light5 = chassis.Find("False").gameObject;
            light6 = chassis.Find("False (1)").gameObject;
        }
    }



    public void Manual_Gears()
    {
        // The key is written first so Update and gear() see manual mode at once; unlike Start,
        // this leaves Autobtn, manualbtn and isRed as they are.
        PlayerPrefs.SetInt("allowgears", 1);
        Gear_btns.SetActive(true);
        HandBrakeBtn.GetComponent<Image>().enabled = true;
        BrakeBtn.GetComponent<Image>().enabled = false;
        // Gear is reset to drive without calling gear(), so the lever Animator and the D/R sprites
        // are not updated here.
        Gear = 2;
        HandBrakeBtn.GetComponent<RectTransform>().position = Handbrake_Side.GetComponent<RectTransform>().position;
    }

    public void Auto_Gears()
    {
        // With the key at 0, Update stops toggling and leaves the lights in their last state, and
        // gear() ignores presses; Gear and maxspeed are not changed.
        PlayerPrefs.SetInt("allowgears", 0);
        Gear_btns.SetActive(false);
        HandBrakeBtn.GetComponent<Image>().enabled = false;
        BrakeBtn.GetComponent<Image>().enabled = true;
        HandBrakeBtn.GetComponent<RectTransform>().position = HandBrake_Mid.GetComponent<RectTransform>().position;
    }
}
