/*
 * Lets the player buy the next level of an upgrade slot for the selected weapon. ShowUpgradeInfo
 * stores that upgrade in SelectedUpgrade, previews it in the stat HUD, shows its price and points
 * the weapon camera at the slot. BuyUpgrade spends the coins, records the purchase, clears the
 * preview and re-checks which slot buttons stay usable. CheckAvailableUpdates runs from Start and
 * after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenuControler : MonoBehaviour {

    public Button MuzzleBtn;
    public Button AmmoBtn;
    public Button GripBtn;
    public Button ScopeBtn;
    public Button BodyBtn;
    public Button ClipBtn;
    public Button BuyBtn;
    public WeaponStatHudController StatController;
    public WeaponsScreenController WeaponScreenController;
    public GameObject StorePopup;

    private WeaponsManager WeaponMngr;
    private WeaponUpgrade SelectedUpgrade;
    private CoinManager CoinMngr;

    // Use this for initialization
    void Start()
    {
        WeaponMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        CheckAvailableUpdates();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowUpgradeInfo(int type) {
        // The int comes from a button and is cast to Enums.Upgrade. The upgrade one level above
        // the current one is fetched: at level 2 the key is 3. Only slots left interactable by
        // CheckAvailableUpdates have that key.
        SelectedUpgrade = WeaponMngr.SelectedWeapon.WeaponUpgrades[(Enums.Upgrade)type][WeaponMngr.SelectedWeapon.UpgradeLevels[(Enums.Upgrade)type] + 1];
        StatController.ShowUpgradeInfo(SelectedUpgrade);
        BuyBtn.transform.Find("Text").GetComponent<Text>().text = SelectedUpgrade.Price.ToString();
        BuyBtn.gameObject.SetActive(true);
        WeaponScreenController.SetCameraTarget((Enums.Upgrade)type);
    }

    public void BuyUpgrade() {
        // An exact balance is enough. Not having enough coins opens the store popup and changes
        // nothing.
        if (CoinMngr.Coin >= SelectedUpgrade.Price) {
            CoinMngr.Coin -= SelectedUpgrade.Price;
            WeaponMngr.UpgradePurchased(SelectedUpgrade);
            StatController.ResetWeaponData();
            // The slot's level has just risen, so its button is disabled if no further level
            // exists.
            CheckAvailableUpdates();
            BuyBtn.gameObject.SetActive(false);
        } else {
            Instantiate(StorePopup);
        }
        
    }

    public void CheckAvailableUpdates() {
        // Each button stays interactable only while its slot's upgrade table holds the current
        // level + 1. For example, with levels 1 and 2 defined and level 2 owned, the button is
        // disabled.
        MuzzleBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Muzzle].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Muzzle] + 1);
        AmmoBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Ammo].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Ammo] + 1);
        GripBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Grip].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Grip] + 1);
        ScopeBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Scope].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Scope] + 1);
        BodyBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Body].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Body] + 1);
        ClipBtn.interactable = WeaponMngr.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Clip].ContainsKey(WeaponMngr.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Clip] + 1);
    }

}
