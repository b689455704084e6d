/*
 * Forwards every trigger entry and exit, from any collider, to patObj: it adjusts patObj's
 * parkingValue count and then calls WithinArea or Out.
 */
using UnityEngine;

public class isPARKED : MonoBehaviour
{
    public patientIN patObj;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        patObj.parkingValue++;
        patObj.WithinArea();

    }
    private void OnTriggerExit(Collider other)
    {

        patObj.parkingValue--;
        patObj.Out();


    }
}
