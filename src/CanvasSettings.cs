/*
 * Shows the audio listener's current volume on the settings slider at start without raising the
 * slider's change event, and SetMasterVolume writes new levels back to it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CanvasSettings : MonoBehaviour
{
    public ScriptSliderPanelSetting mmSliderCommonSound;

    // Start is called before the first frame update
    void Start()
    {
        mmSliderCommonSound.ChangeValueWithoutNotification(GetCurrentVolume());
    }

    public void SetMasterVolume(float vol)
    {
        AudioListener.volume = vol;
    }

    public float GetCurrentVolume()
    {
        return AudioListener.volume;
    }
}
