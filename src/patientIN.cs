using UnityEngine;

/// <summary>
/// The patient pick-up spot. The isPARKED triggers count into parkingValue; once the ambulance has
/// held all four for 2 seconds the patient is in and ArrowOn shows the way to the hospital.
/// </summary>
public class patientIN : MonoBehaviour
{
    public static bool ArrowOn = true;
    public int parkingValue;
    float parkedTimer;
    bool isParked;

    void Update()
    {
        if (isParked)
        {
            parkedTimer += Time.deltaTime;
            if (parkedTimer > 2)
            {
                ArrowOn = true;
            }
        }
    }

    public void WithinArea()
    {
        // Parked only while all four triggers hold the ambulance.
        if (parkingValue == 4)
        {
            isParked = true;
        }
    }

    public void Out()
    {
        isParked = false;
        parkedTimer = 0;
    }
}
