/*
 * Drives the weapon list screen. WeaponSelected stores the chosen weapon in selected, updates the
 * preview and shows either Buy with its price or Select. BuySelectedWeapon charges gold or
 * diamonds according to PriceType, and ChangeWeapon equips the weapon. Both read selected, so
 * WeaponSelected must run before either of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponListController : MonoBehaviour {

    public Button BuyBtn;
    public Button SelectBtn;
    public WeaponsScreenController WeaponScrnCtrl;
    public GameObject StorePopup;

    private WeaponsManager WeaponsMngr;
    private Weapon selected;
    private CoinManager CoinMngr;
    private DiamondManager DiamondMngr;

    // Use this for initialization
    void Start()
    {
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void WeaponSelected(string name) {
        // An unknown name gives null, and then both buttons are hidden.
        selected = WeaponsMngr.GetWeaponWithName(name);
        if (selected != null)
        {
            WeaponScrnCtrl.UpdateWeaponObj(name);
            if (selected.Purchased)
            {
                BuyBtn.gameObject.SetActive(false);
                // Select appears only for an owned weapon that isn't already equipped.
                SelectBtn.gameObject.SetActive(selected.Name != WeaponsMngr.SelectedWeapon.Name);
            }
            else
            {
                BuyBtn.transform.Find("Text").GetComponent<Text>().text = selected.Price.ToString();
                BuyBtn.gameObject.SetActive(true);
                SelectBtn.gameObject.SetActive(false);
            }
        }
        else {
            BuyBtn.gameObject.SetActive(false);
            SelectBtn.gameObject.SetActive(false);
        }
    }

    public void BuySelectedWeapon() {
        // The price is checked only against the currency named by PriceType, and an exact balance
        // is enough. Any other price type fails both checks and opens the store popup.
        if ((selected.PriceType == Enums.CoinType.Gold && CoinMngr.Coin >= selected.Price) || selected.PriceType == Enums.CoinType.Diamond && DiamondMngr.Diamond >= selected.Price)
        {
            if(selected.PriceType == Enums.CoinType.Gold){
                CoinMngr.Coin -= selected.Price;
            }
            else {
                DiamondMngr.Diamond -= selected.Price;
            }
            WeaponsMngr.WeaponPurchased(selected.Name);
            BuyBtn.gameObject.SetActive(false);
        }
        else
        {
            Instantiate(StorePopup);
        }
    }

    public void ChangeWeapon() {
        WeaponsMngr.SelectWeapon(selected.Name);
        SelectBtn.gameObject.SetActive(false);
    }
}
