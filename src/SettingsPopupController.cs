/*
 * Settings popup whose sliders read and write SoundManager volumes and, when a blood slider is
 * assigned, the blood setting. Awake fetches the Slider components so that Start can load the
 * current volumes into them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopupController : MonoBehaviour 
{
    public GameObject PanelCanvas;
    public GameObject MusicVolumeObject;
    public GameObject SoundVolumeObject;
    public GameObject BloodObject;

    Slider MusicSlider;
    Slider SoundSlider;
    Slider BloodSlider;

    public void Awake()
    {
        MusicSlider = MusicVolumeObject.GetComponent<Slider>();
        SoundSlider = SoundVolumeObject.GetComponent<Slider>();
        // The blood slider is optional; without it BloodChanged does nothing.
        if (BloodObject != null)
            BloodSlider = BloodObject.GetComponent<Slider>();
    }

    public void Start()
    {
        MusicSlider.value = SoundManager.Instance.MusicVolume;
        SoundSlider.value = SoundManager.Instance.OtherVolume;
    }

    public void MusicVolumeChanged()
    {
        SoundManager.Instance.MusicVolume = MusicSlider.value;
    }

    public void BloodChanged()
    {
        // Only a slider value of exactly 1 turns blood on; any other value turns it off.
        if (BloodSlider != null)
            SettingsManager.SetBloodStatus(BloodSlider.value == 1);
    }
    

    public void SoundVolumeChanged()
    {
        SoundManager.Instance.OtherVolume = SoundSlider.value;
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }
}
