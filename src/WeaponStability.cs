/*
 * Sways the weapon by rotating it with sine waves on x and y, with an amplitude inversely
 * proportional to the selected weapon's Stability; e.g. Stability 40 gives up to 0.5 degrees on x
 * and 0.25 on y.
 */
using UnityEngine;

public class WeaponStability : MonoBehaviour
{
    int stabilityFactor;
    Vector3 StabilityPos = new Vector3();

	// Use this for initialization
	void Start () 
    {
        stabilityFactor = WeaponsManager.Instance.SelectedWeapon.Stability;
    }

    void Update()
    {
        StabilityPos.x = Mathf.Sin(Time.time * 2) / (stabilityFactor / 20f);
        StabilityPos.y = Mathf.Sin(Time.time * 1.3f) * 0.5f / (stabilityFactor / 20f);

        gameObject.transform.localRotation = Quaternion.Euler(StabilityPos);
    }
}
