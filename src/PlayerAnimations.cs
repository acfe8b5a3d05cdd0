/*
 * Eases the "Weapon" object's local pose each frame toward either its starting pose or a reload
 * pose offset from it. Reload switches to the reload pose, and Invoke switches back after the
 * selected weapon's ReloadTime.
 */
using UnityEngine;

public class PlayerAnimations : MonoBehaviour {

    GameObject Weapon;
    WeaponsManager WeaponsMngr;

    Vector3 DefaultPos;
    Vector3  DefaultRot;
    bool TweenToReloadPos;
    Vector3 ReloadPos;
    Vector3 ReloadRot;
    float CameraMoveSmooth = 8;

    // Use this for initialization
    void Start () {
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        Weapon = GameObject.FindGameObjectWithTag("Weapon");
        DefaultPos = Weapon.transform.localPosition;
        DefaultRot = Weapon.transform.localRotation.eulerAngles;
        ReloadPos = new Vector3(DefaultPos.x + 0.04f, DefaultPos.y , DefaultPos.z-0.42f);
        // A z offset of 345 degrees is the same as a rotation of -15 degrees.
        ReloadRot = new Vector3(DefaultRot.x + 6.7f, DefaultRot.y - 28.0f, DefaultRot.z + 345.0f);
    }

    // Update is called once per frame
    void Update () {
        if (TweenToReloadPos)
        {
            // A Lerp factor of deltaTime*8 covers about 13% of the remaining gap per frame at 60
            // fps, giving an easing with no fixed end time.
            Weapon.transform.localRotation = Quaternion.Lerp(Weapon.transform.localRotation, Quaternion.Euler(ReloadRot), Time.deltaTime * CameraMoveSmooth);
            Weapon.transform.localPosition = Vector3.Lerp(Weapon.transform.localPosition, ReloadPos, Time.deltaTime * CameraMoveSmooth);
        }
        else
        {
            Weapon.transform.localRotation = Quaternion.Lerp(Weapon.transform.localRotation, Quaternion.Euler(DefaultRot), Time.deltaTime * CameraMoveSmooth);
            Weapon.transform.localPosition = Vector3.Lerp(Weapon.transform.localPosition, DefaultPos, Time.deltaTime * CameraMoveSmooth);
        }
    }

    public void Reload()
    {
        TweenToReloadPos = true;
        Invoke("ToNormal", WeaponsMngr.SelectedWeapon.ReloadTime);
    }

    public void ToNormal()
    {
        TweenToReloadPos = false;
    }
}
