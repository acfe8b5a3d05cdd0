/*
 * Keeps the music and other-sound volumes, saved in PlayerPrefs, and applies them: music to Theme
 * and the other volume to City and Shoot. Each setter saves the value and reapplies both volumes
 * at once.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    public AudioSource Theme;
    public AudioSource City;
    public AudioSource Shoot;

    private float musicVolume;
    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            PlayerPrefs.SetFloat("MusicVolume", value);
            UpdateVolumes();
        }
    }
    private float otherVolume;
    public float OtherVolume
    {
        get { return otherVolume; }
        set
        {
            otherVolume = value;
            PlayerPrefs.SetFloat("OtherVolume", value);
            
            UpdateVolumes();
        }
    }
    void Start () 
    {
        // Instance is set in Start rather than Awake, so it is null during other scripts' Awake.
        Instance = this;
        // Defaults to full volume, 1.0; assigning through the setters also writes the loaded
        // values back.
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
        OtherVolume = PlayerPrefs.GetFloat("OtherVolume", 1.0f);
        UpdateVolumes();
    }

    void UpdateVolumes()
    {
        Theme.volume = MusicVolume;
        City.volume = OtherVolume;
        Shoot.volume = OtherVolume;
    }

}
