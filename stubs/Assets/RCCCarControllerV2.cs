// Stand-in for the car controller package script, which is not rebuilt here: it keeps the state
// that the game's scripts switch.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxspeed = 220;
    public bool steeringShown = true;
    public string control = "B";
    public bool reverse;

    public void SteeringOnoff() { steeringShown = !steeringShown; }

    // Takes the control that PlayerPrefs S, T and B choose.
    public void SetControlAgain() { control = PlayerPrefs.GetInt("S") == 1 ? "S" : PlayerPrefs.GetInt("T") == 1 ? "T" : "B"; }

    public void DorR() { reverse = !reverse; }
}
