/*
 * Main menu buttons: opening the settings and store popups, leaving for the weapon screen, opening
 * social and store pages in the browser, and showing a rewarded ad. Start opens the bottom menu
 * animation and hides the back button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class MainMenuController : MonoBehaviour 
{
    public GameObject SettingsPopup;
    public GameObject StorePopup;
    public Animator BottomMenuAC;

    public GameObject BackBtn;

    void Start()
    {
        BottomMenuAC.SetBool("IsOpen", true);
        BackBtn.SetActive(false);
    }

    public void OpenSettingsPopup()
    {
        Instantiate(SettingsPopup);
    }   
    
    public void RemoveCoinTest()
    {
        // Takes one energy from the EnergyManager on the object tagged MainScripts.
        EnergyManager em = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        em.Energy--;
    }

    public void OpenStorePopup()
    {
        Instantiate(StorePopup);
    }

    public void WeaponScreenBtnClicked()
    {
        // The menu's close animation gets half a second before GoToWeaponScreen loads the next
        // scene.
        BottomMenuAC.SetBool("IsOpen", false);
        StartCoroutine(GoToWeaponScreen(0.5f));
    }

    IEnumerator GoToWeaponScreen(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("WeaponScreen");
    }

    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/");
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/");
    }

    public void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/");
    }

    public void WatchVideoClicked()
    {
        AdmobManager.Instance.ShowRewardedVideo();
    }
}
