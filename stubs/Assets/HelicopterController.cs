// Stand-in for the helicopter flight controller package script, which is not rebuilt here.
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
    public bool ifnotinCircle;
    public string control = "B";

    // Takes the control that PlayerPrefs S, T and B choose.
    public void SetControlsAgain() { control = PlayerPrefs.GetInt("S") == 1 ? "S" : PlayerPrefs.GetInt("T") == 1 ? "T" : "B"; }
}
