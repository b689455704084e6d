// Stand-ins for the water rendering package scripts, which are not rebuilt here.
using UnityEngine;

public class WaterBase : MonoBehaviour { }

public class Displace : MonoBehaviour { }
