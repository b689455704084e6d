using UnityEngine;

/// <summary>
/// Holds the rewind request: GamePlayUI sets it when the rewind reward is granted, and it is read
/// and cleared by GamePlayUI and RewindObjectsTimeKeeper.
/// </summary>
public class OnTenter1 : MonoBehaviour
{
    public static int Rewindcounter;
    public static bool rewindBool;
}
