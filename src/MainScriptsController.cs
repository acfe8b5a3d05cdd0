/*
 * Keeps its GameObject across scene loads and caps the frame rate at 60.
 */
using UnityEngine;

public class MainScriptsController : MonoBehaviour {

    public MainScriptsController()
    {
        
    }
    void Start () {
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 60;
    }
    
}
