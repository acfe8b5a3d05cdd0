/*
 * Runs the play scene from weapon setup to mission end. Awake shows the selected weapon under the
 * player, swaps the music and schedules time to freeze after 2.5 s, which StartGame cancels. Start
 * looks up the managers and cameras by tag. UpdateZoom picks the active camera from the slider,
 * the reload state and the bullet-camera state, and Update eases the zoom camera toward
 * targetZoom. Success and failure each show their panel after a 3 s coroutine, and DelayFade stops
 * Update from toggling Fade during the success delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayScreenController : MonoBehaviour
{
    public GameObject SucceedPanel;
    public GameObject FailedPanel;
    public GameObject InfoPanel;
    public GameObject BackBtn;
    public GameObject Fade;
    public GameObject ZoomImage;
    public GameObject BulletBaseContainer;
    public GameObject InfoButton;
    public bool IsGameStarted;
    public bool IsReloading;
    public GameObject EnergyBuyPopup;
    public Slider ZoomSlider; 

    private EnergyManager EnergyMngr;
    private CoinManager CoinMngr;
    private LevelsManager LevelMngr;
    private Camera MainCam;
    private Camera ZoomCam;
    private Camera TargetCam;
    private float targetZoom;
    private PlayerShooting PlyrShooting;
    private GameObject Player;
    private WeaponsManager WeaponsMngr;
    private Camera BulletCam;
    private bool BulletCamActive;
    private PlayerLook PlyrLook;
    private GameObject[] Targets;
    private SoundManager SoundMngr;
    public Text InfoPanelPlayButtonText;
    private bool DelayFade;

    void Awake()
    {
        SoundMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<SoundManager>();
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        Invoke("SetTimeScaleToZero", 2.5f);
        Player = GameObject.FindGameObjectWithTag("Player");
        // Needs a child of WeaponHolder whose name matches the selected weapon's Name exactly, or
        // Find returns null and SetActive throws.
        Player.transform.Find("WeaponHolder").Find(WeaponsMngr.SelectedWeapon.Name).gameObject.SetActive(true);
        PlyrLook = Player.GetComponent<PlayerLook>();
        SoundMngr.Theme.Stop();
        SoundMngr.City.Play();
    }

    private void SetTimeScaleToZero() {
        Time.timeScale = 0;
    }

    void Start()
    {
        InfoPanel.SetActive(true);
        FailedPanel.SetActive(false);
        SucceedPanel.SetActive(false);
        BackBtn.SetActive(false);
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        LevelMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        MainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        ZoomCam = GameObject.FindGameObjectWithTag("ZoomCam").GetComponent<Camera>();
        ZoomCam.enabled = false;
        TargetCam = GameObject.FindGameObjectWithTag("TargetCam").GetComponent<Camera>();
        TargetCam.enabled = LevelMngr.ActiveMissionGroup.ShowTarget;
        BulletCam = GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>();
        BulletCam.enabled = false;
        PlyrShooting = GameObject.FindGameObjectWithTag("WeaponBarrel").GetComponent<PlayerShooting>();
    }

    void Update()
    {
        if (!DelayFade) {
            // Fade is shown whenever the game isn't started (info panel, pause, failure) unless
            // SucceedMission has set DelayFade.
            Fade.SetActive(!IsGameStarted);
        }
        if (ZoomCam.enabled) {
            // Uses unscaled time so the ease still runs while Time.timeScale is 0. Example: FOV
            // 60, target 40, dt 0.016 gives 60 + (-20 × 0.16) = 56.8.
            ZoomCam.fieldOfView += (targetZoom - ZoomCam.fieldOfView) * Time.unscaledDeltaTime * 10;
        }
    }

    void FixedUpdate()
    {
    }

    public void AttemptShoot() { 
        PlyrShooting.Shoot();
    }

    public void ReloadStarted() {
        IsReloading = true;
        UpdateZoom();
    }

    public void ReloadFinished() {
        IsReloading = false;
        // Invoke runs on scaled time, so the slider zoom comes back 0.1 s of game time after
        // reloading ends.
        Invoke("UpdateZoom", 0.1f);
    }

    public void UpdateZoom() {
        // A value of exactly 1 means no zoom. Reloading or the bullet camera forces that case
        // whatever the slider says.
        float ToUseZoom = IsReloading || BulletCamActive ? 1 : ZoomSlider.value;
        if (ToUseZoom == 1) {
            // Keeps the main camera off while the bullet camera flag is set.
            MainCam.enabled = !BulletCamActive;
            ZoomCam.enabled = false;
            ZoomImage.SetActive(false);
            ZoomCam.fieldOfView = 60;
        } else {
            MainCam.enabled = false;
            ZoomCam.enabled = true;
            ZoomImage.SetActive(true);
            // Each slider step narrows the field of view by 10 degrees. For example, a slider
            // value of 3 gives 30.
            targetZoom = 60 - ToUseZoom * 10;
        }
    }

    public void BulletCamActivated() {
        BulletCamActive = true;
        UpdateZoom();
        PlyrLook.LockMove(true);
        // The mission counts as succeeded 0.5 s of scaled time after the bullet camera starts.
        Invoke("SucceedMission", 0.5f);
    }

    public void BulletCamDeactivated() {
        BulletCamActive = false;
        BulletCam.enabled = false;
        UpdateZoom();
        PlyrLook.LockMove(false);
    }

    public void PauseMenu() {
        IsGameStarted = false;
        InfoPanel.SetActive(true);
        ZoomSlider.gameObject.SetActive(false);
        BulletBaseContainer.SetActive(false);
        InfoButton.SetActive(false);
        Time.timeScale = 0;
    }

    public void StartGame() {
        IsGameStarted = true;
        InfoPanel.SetActive(false);
        ZoomSlider.gameObject.SetActive(true);
        BulletBaseContainer.SetActive(true);
        // The info button is offered only when the target camera view is off for this mission
        // group.
        InfoButton.SetActive(!LevelMngr.ActiveMissionGroup.ShowTarget);
        Time.timeScale = 1;
        // Stops the pending freeze from Awake, so pressing play within 2.5 s isn't followed by a
        // pause.
        CancelInvoke("SetTimeScaleToZero");
        // Later openings of the info panel, such as PauseMenu, show the localized "Resume" label
        // instead.
        InfoPanelPlayButtonText.text = LanguageManager.Instance.ActiveLanguage.Words["Resume"];
    }

    public void FailedMission(Enums.GameOverType type) {
        // The enum member name is the lookup key in the active language's word table.
        FailedPanel.GetComponent<FailHud>().FailReasonText.text = LanguageManager.Instance.ActiveLanguage.Words[type.ToString()]; 
        StartCoroutine(FailPanel(3));
    }

    IEnumerator FailPanel(float time) {
        // WaitForSeconds counts scaled time, so this delay only elapses while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(time);
        FailedPanel.SetActive(true);
        IsGameStarted = false;
        ZoomSlider.gameObject.SetActive(false);
        BulletBaseContainer.SetActive(false);
        InfoButton.SetActive(false);
        AdmobManager.Instance.ShowInterstitial();
    }

    public void SucceedMission() {
        DelayFade = true;
        IsGameStarted = false;
        // The reward, completion flag and save are applied at once; only the panel waits 3 s.
        CoinMngr.Coin += SucceedPanel.GetComponent<SuccessHud>().GetTotalReward();
        LevelMngr.ActiveMission.Completed = true;
        LevelMngr.SaveGame();
        StartCoroutine(SuccessPanel(3));
    }

    IEnumerator SuccessPanel(float time) {
        yield return new WaitForSeconds(time);
        DelayFade = false;
        ZoomSlider.gameObject.SetActive(false);
        SucceedPanel.SetActive(true);
        BulletBaseContainer.SetActive(false);
        InfoButton.SetActive(false);
        AdmobManager.Instance.ShowInterstitial();
    }

    public void GoToWeaponsScreen()
    {
        SoundMngr.City.Stop();
        SoundMngr.Theme.Play();
        SceneManager.LoadScene("WeaponScreen");
    }

    public void GoToMissionsScreen()
    {
        SoundMngr.City.Stop();
        SoundMngr.Theme.Play();
        SceneManager.LoadScene("MissionScreen");
    }

    public void RestartMissions() {
        // With no energy left, a purchase popup is spawned and the scene stays as it is. Otherwise
        // PlayGame is called before the scene reloads.
        if (EnergyMngr.Energy <= 0) {
            Instantiate(EnergyBuyPopup);
        } else { 
            EnergyMngr.PlayGame();
            SceneManager.LoadScene("PlayScene");
        }
    }

    /// <summary>
    /// Returns true if at least one object tagged "Target" has a Citizen that isn't dead, and false
    /// when there are none. Every tagged object must carry a Citizen component.
    /// </summary>
    public bool IsThereAnyTargetAlive() { 
        Targets = GameObject.FindGameObjectsWithTag("Target");
        Citizen CitizenHealth;
        bool anyTargetAlive = false;
        for (int i = 0; i < Targets.Length; i++) {
            CitizenHealth = Targets[i].GetComponent<Citizen>();
            if (!CitizenHealth.IsDead) {
                anyTargetAlive = true;
            }
        }
        return anyTargetAlive;
    }
}
