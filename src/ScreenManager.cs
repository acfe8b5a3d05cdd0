/*
 * Holds the current screen, reset to Splash when the component starts.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public Enums.Screen ActiveScreen;

    private void Start()
    {
        ActiveScreen = Enums.Screen.Splash;
    }
    
    void Update ()
    {
	
	}
}
