/*
 * Runs a helicopter camera sequence. The first time the component is enabled, it shows Helicopter,
 * switches from MainCamera to HeliViewCmera and freezes the player's rigidbody, then turns on
 * Helicopter's Animator three seconds later. Entering a trigger tagged heliAccidentview releases
 * the player. Over the next three seconds it restores MainCamera, swaps Helicopter for
 * realhelicptr and sets the height of Distin_1 in scenes 8 and 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeliAnimScript : MonoBehaviour
{
    public GameObject Helicopter, HeliViewCmera, MainCamera, realhelicptr,hellipad,Distin_1,
    player;

    // Use this for initialization
    void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
       
        // Contact with the Player tag leaves everything unchanged.
        if (other.tag == "Player")
        {
            

        }
        else if (other.tag == "heliAccidentview")
        {
            
            StartCoroutine(heliTriger());
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

    }

    IEnumerator heliTriger()
    {
        yield return new WaitForSeconds(1f);
        HeliViewCmera.SetActive(false);
        MainCamera.SetActive(true);
        yield return new WaitForSeconds(2f);
        Helicopter.SetActive(false);
        realhelicptr.SetActive(true);

        Scene scene = SceneManager.GetActiveScene();
        // Other scene indices leave Distin_1 where it is.
        if (scene.buildIndex == 8)
        {
            Distin_1.transform.position = new Vector3(Distin_1.transform.position.x, 91.47f, Distin_1.transform.position.z);
        }
        else if (SceneManager.GetActiveScene().buildIndex == 9)
        {
            Distin_1.transform.position = new Vector3(Distin_1.transform.position.x, 71.56f, Distin_1.transform.position.z);
        }



    }


    /// <summary>
    /// Stops the intro from replaying if the component is disabled and enabled again.
    /// </summary>
    bool playedOnce = false;
    void OnEnable()
    {
        if (!playedOnce)
        {
            Helicopter.SetActive(true);
            StartCoroutine(CameraAnim());
            HeliViewCmera.SetActive(true);
            MainCamera.SetActive(false);
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            playedOnce = true;
        }
    }

    IEnumerator CameraAnim()
    {
        yield return new WaitForSeconds(3f);
        Helicopter.GetComponent<Animator>().enabled = true;
    }
}
