/*
 * Popup actions: one button loads the WeaponScreen scene, the other destroys the popup's own
 * GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DamageAlertPopupScript : MonoBehaviour 
{
    public void GoToArsenal()
    {
        SceneManager.LoadScene("WeaponScreen");
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }
}
