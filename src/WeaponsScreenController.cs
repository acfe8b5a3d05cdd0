/*
 * Shows the chosen weapon as a 3D model and runs the menus around it. Start finds the shared
 * managers, spawns the selected weapon's prefab and records the camera pose. Update then turns the
 * model toward an angle set by keys or touch, and eases the camera toward a target.
 * ScreenMngr.ActiveScreen is the shared state: the open and back methods switch it, Update reads
 * it to hold the model straight while upgrading, and BackClicked reads it to decide what to undo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponsScreenController : MonoBehaviour
{
    private ScreenManager ScreenMngr;
    private WeaponsManager WeaponsMngr;

    private GameObject SelectedWeapon;
    public Animator BottomMenuAC;
    public Animator UpgradeMenuAC;
    public Animator WeaponListAC;
    public GameObject SettingsPopup;
    public GameObject StorePopup;

    public GameObject Camera;

    /// <summary>
    /// Yaw in degrees around world up that the model eases toward. It is never wrapped, which
    /// AngleAxis tolerates.
    /// </summary>
    private float weaponTargetAngle = 0.0f;
    private Vector3 tempVector = new Vector3();

    public WeaponStatHudController StatController;

    public Button BuyUpgradeBtn;
    public Button BuyWeaponBtn;
    public Button ChangeWeaponBtn;

    /// <summary>
    /// Default camera spot. With CamTargetTime still 0, the first Update frames already ease the
    /// camera from its start pose toward it.
    /// </summary>
    private Vector3 TargetPos = new Vector3(0, 0, -1000);
    private Vector3 TargetRot = new Vector3(25, 0, 0);
    private bool IsThereCameraTarget;
    private float CameraMoveSmooth = 3.0f;
    private float CamTargetTime;
    private Vector3 StartPos;
    private Quaternion StartRot;

    void Start()
    {
        // Both managers must sit on the one object tagged MainScripts; without it this line
        // throws.
        ScreenMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<ScreenManager>();
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();

        //Set Active Screen
        ScreenMngr.ActiveScreen = Enums.Screen.Weapon;

        //Create Weapon Object
        SelectedWeapon = Instantiate(Resources.Load("WeaponScreenWeapons/" + WeaponsMngr.SelectedWeapon.Name)) as GameObject;

        BottomMenuAC.SetBool("IsOpen", true);

        //Fill Camera Settings
        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;
    }

    public void UpdateWeaponObj(string name)
    {
        // Keeps the current facing so swapping models does not snap the view.
        Quaternion tempRot = SelectedWeapon.transform.rotation;
        Destroy(SelectedWeapon);
        SelectedWeapon = Instantiate(Resources.Load("WeaponScreenWeapons/" + name)) as GameObject;

        SelectedWeapon.transform.rotation = tempRot;


        StatController.UpdateWeaponData(name);
    }

    void Update()
    {
        //Weapon Rotate
        if (Input.GetAxis("Horizontal") != 0)
        {
            // At 200 degrees per second, holding the key fully at 60 fps adds about 3.3 degrees a
            // frame.
            weaponTargetAngle += Input.GetAxis("Horizontal") * 200.0f * Time.deltaTime;
        }

        // Touch Rotate
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;

                // A rightward drag lowers the angle: 10 px in one 60 fps frame takes off 10 × 30 /
                // 60 = 5 degrees.
                weaponTargetAngle -= touchDeltaPosition.x * 30.0f * Time.deltaTime;
            }
        }

        if (ScreenMngr.ActiveScreen == Enums.Screen.WeaponUpgrade)
        {
            // Reset every frame while upgrading, so input cannot turn the model away from the part
            // the camera faces.
            weaponTargetAngle = 0.0f;
        }
        // Covers a fixed share of the remaining turn each frame, about 5% at 60 fps, so the model
        // slows as it nears the angle.
        SelectedWeapon.transform.rotation = Quaternion.Lerp(SelectedWeapon.transform.rotation, Quaternion.AngleAxis(weaponTargetAngle, Vector3.up), Time.deltaTime * 3.0f);


        // Camera
        //Change Position
        if (IsThereCameraTarget)
        {
            float timePassed = Time.time - CamTargetTime;
            // A move takes 0.6 s: at 0.3 s the camera is halfway, and Lerp clamps t, so after 0.6
            // s it rests at the target.
            float lerpValue = timePassed / 0.6f;

            Camera.transform.rotation = Quaternion.Lerp(StartRot, Quaternion.Euler(TargetRot), lerpValue);
            Camera.transform.position = Vector3.Lerp(StartPos, TargetPos, lerpValue);
        }
        else
        {
            float timePassed = Time.time - CamTargetTime;
            float lerpValue = timePassed / 0.6f;

            Camera.transform.rotation = Quaternion.Lerp(StartRot, Quaternion.Euler(Vector3.zero), lerpValue);
            Camera.transform.position = Vector3.Lerp(StartPos, TargetPos, lerpValue);
        }
    }

    public void SetCameraTarget(Enums.Upgrade target)
    {
        // Starting from the current pose lets a new target begin mid-move without a jump. The
        // prefab needs a child named exactly as the Upgrade value, or Find yields null and throws.
        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;

        //Set Target Position
        TargetPos = SelectedWeapon.transform.Find(target.ToString()).transform.position + new Vector3(-40, 110, -200);
        IsThereCameraTarget = true;
        CamTargetTime = Time.time;
    }

    public void RemoveCameraTarget()
    {

        StartPos = Camera.transform.position;
        StartRot = Camera.transform.rotation;

        IsThereCameraTarget = false;
        TargetPos = new Vector3(0, 0, -1000);
        CamTargetTime = Time.time;
    }

    public void OpenUpgradeScreen()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen", false);

        UpgradeMenuAC.SetBool("IsDelayedOpen", true);

        // Update and BackClicked both branch on this value.
        ScreenMngr.ActiveScreen = Enums.Screen.WeaponUpgrade;
    }

    public void OpenWeaponBuyScreen()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen", false);

        WeaponListAC.SetBool("IsDelayedOpen", true);
        ScreenMngr.ActiveScreen = Enums.Screen.WeaponBuy;
    }

    public void OpenSettingsPopup()
    {
        Instantiate(SettingsPopup);
    }

    public void OpenStorePopup()
    {
        Instantiate(StorePopup);
    }

    public void GoToMissionScreen()
    {
        BottomMenuAC.SetBool("IsOpen", false);
        BottomMenuAC.SetBool("IsDelayedOpen", false);
        // The 0.5 s wait lets the bottom menu close first; the float argument selects the
        // coroutine overload.
        StartCoroutine(GoToMissionScreen(0.5f));
    }

    public void BackClicked()
    {
        // Each screen undoes its own step; other values do nothing.
        switch (ScreenMngr.ActiveScreen)
        {
            case Enums.Screen.Weapon:
                BottomMenuAC.SetBool("IsOpen", false);
                BottomMenuAC.SetBool("IsDelayedOpen", false);
                StartCoroutine(GoToMainMenu(0.5f));
                break;

            case Enums.Screen.WeaponUpgrade:
                BottomMenuAC.SetBool("IsDelayedOpen", true);
                
                UpgradeMenuAC.SetBool("IsDelayedOpen", false);
                UpgradeMenuAC.SetBool("IsOpen", false);
                StatController.ResetWeaponData();

                ScreenMngr.ActiveScreen = Enums.Screen.Weapon;
                BuyUpgradeBtn.gameObject.SetActive(false);

                RemoveCameraTarget();
                break;

            case Enums.Screen.WeaponBuy:
                BottomMenuAC.SetBool("IsDelayedOpen", true);
                WeaponListAC.SetBool("IsDelayedOpen", false);
                WeaponListAC.SetBool("IsOpen", false);
                StatController.ResetWeaponData();

                ScreenMngr.ActiveScreen = Enums.Screen.Weapon;
                BuyWeaponBtn.gameObject.SetActive(false);
                ChangeWeaponBtn.gameObject.SetActive(false);

                // Respawns the weapon still selected in WeaponsMngr, dropping the one previewed in
                // the list.
                UpdateWeaponObj(WeaponsMngr.SelectedWeapon.Name);

                break;
        }
    }

    IEnumerator GoToMainMenu(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MainMenu");
    }
    IEnumerator GoToMissionScreen(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MissionScreen");
    }
}
