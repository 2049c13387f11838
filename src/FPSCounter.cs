using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    /// <summary>
    /// FPS Count
    /// </summary>
    public int avgFrameRate;
    /// <summary>
    /// Display FPS
    /// </summary>
    public Text display_Text;

    private void Awake()
    {
        // Caps the frame rate at 30.
        Application.targetFrameRate = 30;
    }

    // Update is called once per frame
    void Update()
    {
        // Instant rate from unscaled frame time, so timeScale has no effect; e.g. 0.033 s shows
        // 30.
        avgFrameRate = (int)(1f / Time.unscaledDeltaTime);
        display_Text.text = avgFrameRate.ToString() + " FPS";
    }
}
