/*
 * Spins the object about one chosen local axis at rotorSpeed degrees per second, keeping the other
 * two angles at the values they had on Start. The speed setter clamps the speed to 0–3000.
 */
using UnityEngine;

public class HeliRotorController : MonoBehaviour
{
    private float rotorspeed;
    public Axis RotateAxis;
    private float rotorangle;
    private Vector3 forwardangle;

    public float rotorSpeed
    {
        get
        {
            return rotorspeed;
        }
        set
        {
            rotorspeed = Mathf.Clamp(value, 0.0f, 3000.0f);
        }
    }

    // Use this for initialization
    void Start ()
    {
        forwardangle = transform.localEulerAngles;
    }

    // Update is called once per frame
    void FixedUpdate ()
    {
        // Inside FixedUpdate, deltaTime is the fixed step, so at a speed of 1500 and a 0.02 s step
        // the angle advances 30 degrees per call. Because the speed is never negative, the modulo
        // keeps the angle in the range 0 to 360.
        rotorangle += rotorSpeed * Time.deltaTime;
        rotorangle %= 360f;

        switch (RotateAxis)
        {
            case Axis.Y:
                transform.localRotation = Quaternion.Euler(forwardangle.x, rotorangle, forwardangle.z);
                break;
            case Axis.Z:
                transform.localRotation = Quaternion.Euler(forwardangle.x, forwardangle.y, rotorangle);
                break;
            case Axis.X:
            default:
                transform.localRotation = Quaternion.Euler(rotorangle, forwardangle.y, forwardangle.z);
                break;
        }
    }

    public enum Axis
    {
        X,
        Y,
        Z
    };
}
