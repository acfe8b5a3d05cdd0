/*
 * Keeps the top bar's diamond, coin and energy displays in step with their managers on the
 * MainScripts object, and opens the energy and store popups. Start reads the current values once
 * and then subscribes to each manager's change event. OnDestroy removes those handlers, which
 * needs the manager fields that Start set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour
{

	public Text DiamondText;
	public Text CoinText;
	public Slider Energy;
	public GameObject EnergyPopup;
    public GameObject StorePopup;

	ScreenManager ScreenMngr;
	CoinManager CoinMngr;
	EnergyManager EnergyMngr;
	DiamondManager DiamondMngr;

	// Use this for initialization
	void Start()
	{
		ScreenMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<ScreenManager>();
		CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
		EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
		DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
		DiamondText.text = DiamondMngr.Diamond.ToString();
		CoinText.text = CoinMngr.Coin.ToString();
		// The slider takes the raw energy count and clamps it to its own min and max, so that
		// range must cover the energy values.
		Energy.value = EnergyMngr.Energy;

		CoinMngr.CoinChanged += CoinChanged;
		DiamondMngr.DiamondChanged += DiamondChanged;
		EnergyMngr.EnergyChanged += EnergyChanged;
	}

	public void OpenEnergyBuyPopup()
	{
        // With energy 5 and MaxEnergy 5, this returns without a popup. The popup only opens when
        // energy can still go up.
        if (EnergyMngr.Energy >= EnergyMngr.MaxEnergy)
		{
			return;
		}
		// Each call creates a new popup instance, so repeated taps give several copies.
		Instantiate(EnergyPopup);
	}

    public void OpenStorePopup()
    {
        Instantiate(StorePopup);
    }

	void CoinChanged(int coin)
	{
		CoinText.text = coin.ToString();
	}

	void DiamondChanged(int diamond)
	{
		DiamondText.text = diamond.ToString();
	}

	void EnergyChanged(int energy)
	{
		Energy.value = energy;
	}

	void OnDestroy()
	{
		CoinMngr.CoinChanged -= CoinChanged;
		DiamondMngr.DiamondChanged -= DiamondChanged;
		EnergyMngr.EnergyChanged -= EnergyChanged;
	}
}
