/*
 * Shows a simulated loading bar: each time the object is enabled, the slider fills at 0.2 per
 * second up to 0.93 and then resets to zero. Start hides the object after 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingScript : MonoBehaviour
{
    public Slider handler;
    float progress;
    bool isLoading;
    void Start()
    {
        Invoke("loading", 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (isLoading)
        {
            if (progress < 0.93f)
            {
                handler.value = progress;
                // At 0.2 per second the bar needs about 4.65 seconds to reach 0.93. On the first
                // showing the object is hidden at 2 seconds, with the bar around 0.4.
                progress += Time.deltaTime * .2f;
            }
            else
            {
                isLoading = false;
                handler.value = 0;
                progress = 0;
            }
        }
    }

    void OnEnable()
    {
        isLoading = true;
    }
    /// <summary>
    /// Resets the bar for the next enable. Start runs only once, so only the first showing is
    /// hidden automatically.
    /// </summary>
    public void loading()
    {
        handler.value = 0;
        progress = 0;
        this.gameObject.SetActive(false);
    }
}
