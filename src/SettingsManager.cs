/*
 * Holds a static blood-effect flag that is loaded from PlayerPrefs on Awake, on by default, and
 * saved by SetBloodStatus.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour {
    public static bool IS_BLOOD_ACTIVE;
    private void Awake()
    {
        IS_BLOOD_ACTIVE = PlayerPrefs.GetInt("bloodactive", 1) == 1;
    }

    public static void SetBloodStatus(bool isActive)
    {
        
        PlayerPrefs.SetInt("bloodactive", isActive ? 1 : 0);
        IS_BLOOD_ACTIVE = isActive;
    }
}
