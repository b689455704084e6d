/*
 * Fills a loading slider by 0.01 per frame and loads the Menu scene once it reaches 1, which takes
 * about 100 frames, so the delay depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SplashScene : MonoBehaviour
{
    public Slider ProgreesSlider;
    private bool isLoadScene;

    void Start()
    {

    }

    void Update()
    {
        ProgreesLoad();
    }

    private void ProgreesLoad()
    {
        if (ProgreesSlider != null)
        {
            ProgreesSlider.value += 0.01f;
            if (ProgreesSlider.value >= 1)
            {
                if (isLoadScene == false)
                {
                    // The flag stops LoadScene from being called again on the frames before the
                    // scene switch takes effect.
                    isLoadScene = true;
                    SceneManager.LoadScene("Menu");
                }
            }
        }
    }
}
