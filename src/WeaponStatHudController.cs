/*
 * Shows six weapon stats as sliders with value labels and previews an upgrade on top of them.
 * Start finds each slider's "Fill Area/Upgrade" overlay and its sibling "Value" and "UpgradeValue"
 * labels by these fixed names, then shows the selected weapon. ResetWeaponData restores the base
 * values and hides the overlays. ShowUpgradeInfo calls it first, then sizes each overlay bar and
 * fills the "+"/"-" labels. Overlay bars are 6 high and up to 190 wide.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStatHudController : MonoBehaviour {

    public Slider DamageSlider;
    public Slider RangeSlider;
    public Slider StabilitySlider;
    public Slider MaxZoomSlider;
    public Slider ClipSizeSlider;
    public Slider ReloadSlider;
    public Text Name;
    private RectTransform DamageUpgrade;
    private RectTransform RangeUpgrade;
    private RectTransform StabilityUpgrade;
    private RectTransform MaxZoomUpgrade;
    private RectTransform ClipSizeUpgrade;
    private RectTransform ReloadUpgrade;
    private Text DamageText;
    private Text RangeText;
    private Text StabilityText;
    private Text MaxZoomText;
    private Text ClipSizeText;
    private Text ReloadText;
    private Text DamageUpgradeText;
    private Text RangeUpgradeText;
    private Text StabilityUpgradeText;
    private Text MaxZoomUpgradeText;
    private Text ClipSizeUpgradeText;
    private Text ReloadUpgradeText;

    private WeaponsManager WeaponMngr;
    private Weapon ShownWeapon;

    // Use this for initialization
    void Start()
    {
        WeaponMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();

        DamageUpgrade = DamageSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        RangeUpgrade = RangeSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        StabilityUpgrade = StabilitySlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        MaxZoomUpgrade = MaxZoomSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        ClipSizeUpgrade = ClipSizeSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        ReloadUpgrade = ReloadSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();

        DamageText = DamageSlider.transform.parent.Find("Value").GetComponent<Text>();
        RangeText = RangeSlider.transform.parent.Find("Value").GetComponent<Text>();
        StabilityText = StabilitySlider.transform.parent.Find("Value").GetComponent<Text>();
        MaxZoomText = MaxZoomSlider.transform.parent.Find("Value").GetComponent<Text>();
        ClipSizeText = ClipSizeSlider.transform.parent.Find("Value").GetComponent<Text>();
        ReloadText = ReloadSlider.transform.parent.Find("Value").GetComponent<Text>();

        DamageUpgradeText = DamageSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        RangeUpgradeText = RangeSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        StabilityUpgradeText = StabilitySlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        MaxZoomUpgradeText = MaxZoomSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        ClipSizeUpgradeText = ClipSizeSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        ReloadUpgradeText = ReloadSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();

        UpdateWeaponData(WeaponMngr.SelectedWeapon.Name);
    }

    public void UpdateWeaponData(string name) {
        // Assumes the name exists. A null result makes the Name assignment throw.
        ShownWeapon = WeaponMngr.GetWeaponWithName(name);
        Name.text = ShownWeapon.Name;
        ResetWeaponData();
    }

    public void ShowUpgradeInfo(WeaponUpgrade upgrade) {
        // Resets first so every slider holds the base value, which the reload branch of
        // CalculateUpgradeSize reads.
        ResetWeaponData();
        DamageUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(DamageSlider, ShownWeapon.Damage + upgrade.Damage), 6);
        RangeUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(RangeSlider, ShownWeapon.Range + upgrade.Range), 6);
        StabilityUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(StabilitySlider, ShownWeapon.Stability + upgrade.Stability), 6);
        MaxZoomUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(MaxZoomSlider, ShownWeapon.MaxZoom + upgrade.MaxZoom), 6);
        ClipSizeUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(ClipSizeSlider, ShownWeapon.ClipSize + upgrade.ClipSize), 6);
        // Reload time is passed as the non-positive case, because a lower value is shown as an
        // improvement.
        ReloadUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(ReloadSlider, ShownWeapon.ReloadTime + upgrade.ReloadTime, false), 6);
        // Only positive gains get a label. Zero or negative values leave it empty.
        DamageUpgradeText.text = upgrade.Damage > 0 ? "+" + upgrade.Damage.ToString() : string.Empty;
        RangeUpgradeText.text = upgrade.Range > 0 ? "+" + upgrade.Range.ToString() + "ft" : string.Empty;
        StabilityUpgradeText.text = upgrade.Stability > 0 ? "+" + upgrade.Stability.ToString() + "%" : string.Empty;
        MaxZoomUpgradeText.text = upgrade.MaxZoom > 0 ? "+" + upgrade.MaxZoom.ToString() + "x" : string.Empty;
        ClipSizeUpgradeText.text = upgrade.ClipSize > 0 ? "+" + upgrade.ClipSize.ToString() : string.Empty;
        // Only a reduction in reload time is labelled, for example -0.5 becomes "-0.5s".
        ReloadUpgradeText.text = upgrade.ReloadTime < 0 ? "-" + Mathf.Abs(upgrade.ReloadTime).ToString() + "s" : string.Empty;
    }

    public void ResetWeaponData() {
        DamageSlider.value = ShownWeapon.Damage;
        RangeSlider.value = ShownWeapon.Range;
        StabilitySlider.value = ShownWeapon.Stability;
        MaxZoomSlider.value = ShownWeapon.MaxZoom;
        ClipSizeSlider.value = ShownWeapon.ClipSize;
        ReloadSlider.value = ShownWeapon.ReloadTime;

        DamageText.text = ShownWeapon.Damage.ToString();
        RangeText.text = ShownWeapon.Range.ToString() + "ft";
        StabilityText.text = ShownWeapon.Stability.ToString() + "%";
        MaxZoomText.text = ShownWeapon.MaxZoom.ToString() + "x";
        ClipSizeText.text = ShownWeapon.ClipSize.ToString();
        ReloadText.text = ShownWeapon.ReloadTime.ToString() + "s";

        DamageUpgradeText.text = string.Empty;
        RangeUpgradeText.text = string.Empty;
        StabilityUpgradeText.text = string.Empty;
        MaxZoomUpgradeText.text = string.Empty;
        ClipSizeUpgradeText.text = string.Empty;
        ReloadUpgradeText.text = string.Empty;

        DamageUpgrade.sizeDelta = new Vector2(0, 6);
        RangeUpgrade.sizeDelta = new Vector2(0, 6);
        StabilityUpgrade.sizeDelta = new Vector2(0, 6);
        MaxZoomUpgrade.sizeDelta = new Vector2(0, 6);
        ClipSizeUpgrade.sizeDelta = new Vector2(0, 6);
        ReloadUpgrade.sizeDelta = new Vector2(0, 6);
    }

    /// <summary>
    /// For a positive stat, the width is the upgraded value's share of the slider maximum times
    /// 190. For example, max 100 and new value 60 give 114. Otherwise the width is taken from the
    /// current slider value and the slider is moved to the new value. For example, max 5, current 3
    /// and new 2 return 114 and set the slider to 2, so the overlay spans the old level. The slider
    /// keeps the new value until ResetWeaponData runs.
    /// </summary>
    private float CalculateUpgradeSize(Slider slider, float newValue, bool isPositive = true) {
        if (isPositive) {
            return newValue / slider.maxValue * 190;
        } else {
            float returnValue = slider.value / slider.maxValue * 190;
            slider.value = newValue;
            return returnValue;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
