/*
 * Starts the helipad's animation by enabling its Animator when an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class heli_pad_anim : MonoBehaviour
{
    public GameObject HeliPad;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            HeliPad.GetComponent<Animator>().enabled = true;

        }
    }
}
