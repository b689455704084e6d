/*
 * Crashes the helicopter when this object hits anything tagged Buildings or Water. It swaps in a
 * wreck, moves the shaking camera onto the wreck, plays an explosion and mutes the Sounds object,
 * and Update calls GameOver 2 seconds later. The PlayerPrefs key DHO, cleared in Start, stops the
 * crash from happening more than once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class heliwingsCollider : MonoBehaviour
{
    public GameObject Heli;
    bool gameOverPending;
    public GameObject DestroyedHeli;
    GamePlayUI gamePlayUI;
    float timer;
    AudioClip expl;

    void Start()
    {
        // DHO lives in PlayerPrefs, so every instance of this script shares it: after one crash,
        // later hits on any of them skip the wreck.
        PlayerPrefs.SetInt("DHO", 0);
        gamePlayUI = GameObject.Find("Canvas").GetComponent<GamePlayUI>();
        expl = Resources.Load("Blast") as AudioClip;
    }

    void Update()
    {
        if (gameOverPending)
        {
            timer += Time.deltaTime;
            // Clearing gameOverPending means GameOver is called only once.
            if (timer > 2)
            {
                gamePlayUI.GameOver();
                gameOverPending = false;
            }
        }

    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Buildings" || collision.gameObject.tag == "Water")
        {
            // When "vib" is 1, the phone vibrates on every qualifying hit, including hits after
            // the crash has already happened.
            if (PlayerPrefs.GetInt("vib") == 1)
            {
                Handheld.Vibrate();

            }

            if (PlayerPrefs.GetInt("DHO") == 0)
            {
                GameObject wreck = Instantiate(DestroyedHeli, Heli.transform.position, Quaternion.identity);
                Heli.SetActive(false);
                GameObject.Find("Camera").GetComponent<RCCCarCamera>().playerCar = wreck.transform;
                GameObject.Find("Camera").GetComponent<RCCCarCamera>().enabled = false;
                GameObject.Find("Camera").GetComponent<CameraShake>().shake = 1;
                // The follow script is disabled and the camera is parented to the wreck, so the
                // camera stays fixed relative to the wreck while it shakes.
                GameObject.Find("Camera").transform.SetParent(wreck.transform);
                wreck.AddComponent<AudioSource>().PlayOneShot(expl);
                GameObject.Find("Sounds").SetActive(false);

                PlayerPrefs.SetInt("DHO", 1);
                gameOverPending = true;
            }
        }
    }
}
