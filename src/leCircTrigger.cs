/*
 * When an object tagged Heli enters, sets the helicopter's ifnotinCircle flag and freezes its
 * horizontal position. In build index 4, while a collider is inside, the throttle-down hint shows
 * whenever the throttle slider is above zero and hides at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class leCircTrigger : MonoBehaviour
{
    public GameObject Heli;
    public GameObject Throtle;
    public GameObject throtleDwn;
    bool flag;
    float throttleTimer = 1;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        throttleTimer -= Time.deltaTime * 2;
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Heli")
        {

            Heli.GetComponent<HelicopterController>().ifnotinCircle = true;
            // Assigning constraints replaces any existing ones, so only X and Z position are
            // frozen and the helicopter can still move vertically and rotate.
            Heli.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            if (SceneManager.GetActiveScene().buildIndex == 4)
            {
                if (Throtle.GetComponent<Slider>().value <= 0)
                {
                    throtleDwn.SetActive(false);
                }
                else
                {

                    throtleDwn.SetActive(true);

                }
            }
        }

    }
    /// <summary>
    /// Runs every physics step for any collider inside, not just the Heli, so the hint follows the
    /// slider while the helicopter stays in the circle.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (Throtle.GetComponent<Slider>().value <= 0)
            {
                throtleDwn.SetActive(false);
            }
            else
            {

                throtleDwn.SetActive(true);

            }
        }
    }
}
