/*
 * Keeps the weapon catalogue and the player's saved progress. Awake stores the static Instance and
 * reads the saved JSON string from PlayerPrefs. It then builds AllWeapons from the "weapons" text
 * resource, merged by weapon name with the saved upgrade levels and purchase flags, writes the
 * merged data back and restores the selected weapon by name. Purchases and selections re-save to
 * PlayerPrefs immediately. Citizen.Hit reads SelectedWeapon through Instance, so this Awake must
 * run first.
 */
using static Enums;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;

    private string SavedUserUpgrades;
    private string SelectedWeaponName;

    public List<Weapon> AllWeapons = new List<Weapon>();

    public Weapon SelectedWeapon;

    private void Awake()
    {
        Instance = this;
        // The default is built while AllWeapons is still empty, so a first run parses data with no
        // weapon entries.
        SavedUserUpgrades = PlayerPrefs.GetString("UserUpgrades", CreateWeaponDataJson());
        SelectedWeaponName = PlayerPrefs.GetString("SelectedWeaponName", "Dragunov SVD");
        ParseAllWeapons();
        // If the name matches no loaded weapon, SelectedWeapon keeps whatever value it already
        // had.
        SelectWeapon(SelectedWeaponName);
    }

    public void UpgradePurchased(WeaponUpgrade upgrade)
    {
        // Records the level for the upgrade's type on the currently selected weapon, replacing the
        // previous level, then saves every weapon.
        SelectedWeapon.UpgradeLevels[upgrade.Type] = upgrade.Level;
        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());
    }
    /// <summary>
    /// An unknown name changes nothing; a known one is marked purchased, saved, and becomes the
    /// persisted selection.
    /// </summary>
    public void WeaponPurchased(string name)
    {
        Weapon w = GetWeaponWithName(name);
        if (w == null)
        {
            return;
        }

        w.Purchased = true;
        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());
        SelectedWeapon = w;
        PlayerPrefs.SetString("SelectedWeaponName", name);
    }
    public void SelectWeapon(string name)
    {
        Weapon w = GetWeaponWithName(name);
        if (w == null)
        {
            return;
        }
        SelectedWeapon = w;
        PlayerPrefs.SetString("SelectedWeaponName", name);
    }
    private void ParseAllWeapons()
    {
        JSONNode node = JSONNode.Parse(SavedUserUpgrades);
        JSONArray UpgradeJsonArr = node["Weapons"].AsArray;
        Dictionary<string, UpgradeLevelParseHelper> localUpgradeLevels = new Dictionary<string, UpgradeLevelParseHelper>();
        for (int i = 0; i < UpgradeJsonArr.Count; i++)
        {
            // Saved entries are keyed by name, so a duplicate name in the saved JSON makes Add
            // throw.
            localUpgradeLevels.Add(UpgradeJsonArr[i]["Name"], JsonUtility.FromJson<UpgradeLevelParseHelper>(UpgradeJsonArr[i].ToString()));
        }

        TextAsset data = Resources.Load<TextAsset>("weapons");
        JSONNode weaponNode = JSONNode.Parse(data.text); 
        JSONArray jsonArr = weaponNode["Weapons"].AsArray;
        for (int i = 0; i < jsonArr.Count; i++)
        {
            Weapon w = JsonUtility.FromJson<Weapon>(jsonArr[i].ToString());
            // Upgrades are indexed by type and then level, built by hand because JsonUtility does
            // not fill dictionaries; a repeated type and level pair throws.
            w.WeaponUpgrades = new Dictionary<Upgrade, Dictionary<int, WeaponUpgrade>>();
            JSONArray WeaponUpgradeArr = jsonArr[i]["Upgrades"].AsArray;
            for (int j = 0; j < WeaponUpgradeArr.Count; j++)
            {
                WeaponUpgrade u = JsonUtility.FromJson<WeaponUpgrade>(WeaponUpgradeArr[j].ToString());
                if (!w.WeaponUpgrades.ContainsKey(u.Type))
                {
                    Dictionary<int, WeaponUpgrade> dc = new Dictionary<int, WeaponUpgrade>();
                    w.WeaponUpgrades.Add(u.Type, dc);
                }
                w.WeaponUpgrades[u.Type].Add(u.Level, u);
            }
            // Weapons with no saved entry keep UpgradeLevels and Purchased as deserialized from
            // the catalogue; CreateWeaponDataJson later fills a null UpgradeLevels with zeros.
            if (localUpgradeLevels.ContainsKey(w.Name))
            {
                w.UpgradeLevels = new Dictionary<Upgrade, int>();
                w.UpgradeLevels.Add(Upgrade.Ammo, localUpgradeLevels[w.Name].Ammo);
                w.UpgradeLevels.Add(Upgrade.Body, localUpgradeLevels[w.Name].Body);
                w.UpgradeLevels.Add(Upgrade.Clip, localUpgradeLevels[w.Name].Clip);
                w.UpgradeLevels.Add(Upgrade.Grip, localUpgradeLevels[w.Name].Grip);
                w.UpgradeLevels.Add(Upgrade.Muzzle, localUpgradeLevels[w.Name].Muzzle);
                w.UpgradeLevels.Add(Upgrade.Scope, localUpgradeLevels[w.Name].Scope);
                w.Purchased = localUpgradeLevels[w.Name].Purchased;
            }
            AllWeapons.Add(w);
        }
        // Saving right after the merge adds entries for weapons new to the catalogue and drops
        // saved entries whose names no longer appear.
        PlayerPrefs.SetString("UserUpgrades", CreateWeaponDataJson());
    }
    public string CreateWeaponDataJson()
    {
        JSONClass upgradesFile = new JSONClass();
        JSONArray weaponsJsonArr = new JSONArray();
        upgradesFile.Add("Weapons", weaponsJsonArr);
        for (int i = 0; i < AllWeapons.Count; i++)
        {
            JSONClass weaponClass = new JSONClass();
            weaponClass.Add("Name", new JSONData(AllWeapons[i].Name));
            // The default is written into the weapon itself, so after any save every weapon has
            // all six levels.
            if (AllWeapons[i].UpgradeLevels == null)
            {
                AllWeapons[i].UpgradeLevels = new Dictionary<Upgrade, int>();
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Ammo, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Body, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Clip, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Grip, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Muzzle, 0);
                AllWeapons[i].UpgradeLevels.Add(Upgrade.Scope, 0);
            }
            // Keys are the enum names, which match the UpgradeLevelParseHelper fields so
            // JsonUtility can read them back; each entry holds Name, Ammo, Body, Clip, Grip,
            // Muzzle, Scope and Purchased.
            weaponClass.Add(Upgrade.Ammo.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Ammo]));
            weaponClass.Add(Upgrade.Body.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Body]));
            weaponClass.Add(Upgrade.Clip.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Clip]));
            weaponClass.Add(Upgrade.Grip.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Grip]));
            weaponClass.Add(Upgrade.Muzzle.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Muzzle]));
            weaponClass.Add(Upgrade.Scope.ToString(), new JSONData(AllWeapons[i].UpgradeLevels[Upgrade.Scope]));
            weaponClass.Add("Purchased", new JSONData(AllWeapons[i].Purchased));
            weaponsJsonArr.Add(weaponClass);
        }
        Debug.Log(upgradesFile.ToString());
        return upgradesFile.ToString();
    }
    /// <summary>
    /// A linear search that returns the first exact name match, or null if there is none.
    /// </summary>
    public Weapon GetWeaponWithName(string name)
    {
        for (int i = 0; i < AllWeapons.Count; i++)
        {
            if (AllWeapons[i].Name == name)
            {
                return AllWeapons[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Round-trips a sample Weapon through JsonUtility and logs the JSON and one field read back
    /// from it.
    /// </summary>
    private void CreateWeaponJson()
    {
        Weapon s = new Weapon
        {
            Name = "SVD",
            Price = 1000,
            PriceType = CoinType.Diamond,
            BaseClipSize = 5,
            BaseDamage = 100,
            BaseMaxZoom = 4,
            BaseRange = 1000,
            BaseReloadTime = 3.5f,
            BaseStability = 30
        };
        string output = JsonUtility.ToJson(s);
        Debug.Log(output);
        Weapon wl = JsonUtility.FromJson<Weapon>(output);
        Debug.Log(wl.BaseClipSize);
    }
    /// <summary>
    /// Performs the same round trip for a sample WeaponUpgrade.
    /// </summary>
    private void GetWeaponUpgradeJson()
    {
        WeaponUpgrade s = new WeaponUpgrade
        {
            ClipSize = 1,
            Damage = 10,
            MaxZoom = 2,
            Range = 100,
            ReloadTime = 0.3f,
            Stability = 10,
            Type = Upgrade.Ammo,
            Level=1
        };
        string output = JsonUtility.ToJson(s);
        Debug.Log(output);
        WeaponUpgrade wl = JsonUtility.FromJson<WeaponUpgrade>(output);
        Debug.Log(wl.ClipSize);
    }
}
