/*
 * Moves the object along its own up axis at 10 units per second while easing its scale toward (3,
 * 5, 3.5), then loops it back to local height 0 and scale (1, 3, 1.5).
 */
using UnityEngine;

public class GreenParticles : MonoBehaviour
{
    private Vector3 tmpscale;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {

        gameObject.transform.Translate(Vector3.up * Time.deltaTime * 10f);

        tmpscale = gameObject.transform.localScale;

        // With deltaTime as the lerp factor, each frame closes that fraction of the remaining gap;
        // at 60 fps x rises from 1 to about 1.033.
        tmpscale.x = Mathf.Lerp(tmpscale.x, 3f, 1f * Time.deltaTime);
        tmpscale.y = Mathf.Lerp(tmpscale.y, 5f, 1f * Time.deltaTime);
        tmpscale.z = Mathf.Lerp(tmpscale.z, 3.5f, 1f * Time.deltaTime);

        gameObject.transform.localScale = tmpscale;

        if (gameObject.transform.localPosition.y > 28.5)
        {
            Vector3 tmp = gameObject.transform.localPosition;
            tmp.y = 0f;
            gameObject.transform.localPosition = tmp;
            tmpscale = gameObject.transform.localScale;
            tmpscale.x = 1f;
            tmpscale.y = 3f;
            tmpscale.z = 1.5f;
            gameObject.transform.localScale = tmpscale;
        }
        


    }
}
