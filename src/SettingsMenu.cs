/*
 * Applies a quality level by index and sets fullscreen from UI control values.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{

    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }
}
