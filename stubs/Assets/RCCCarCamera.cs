// Stand-in for the car controller package's follow camera, which is not rebuilt here.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6, height = 2;
}
