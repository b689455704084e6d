// Stand-in for the camera shake package script, which is not rebuilt here.
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shake;
}
