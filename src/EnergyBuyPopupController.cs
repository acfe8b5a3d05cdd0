/*
 * Popup that spends diamonds to refill energy or, if the player has too few diamonds, opens the
 * store popup instead. Start looks up the energy and diamond managers on the object tagged
 * MainScripts, so the button handlers depend on Start having run.
 */
using UnityEngine;

public class EnergyBuyPopupController : MonoBehaviour 
{
    EnergyManager EnergyMngr;
    DiamondManager DiamondMngr;

    public GameObject StorePopup;
	
	void Start () 
    {
        EnergyMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
	}

    public void WatchVideoClicked()
    {
        AdmobManager.Instance.ShowRewardedVideo();
    }

    public void BuyEnergyClicked()
    {
        if (DiamondMngr.Diamond >= 15)
        {
            // When energy is already full, it returns early, charging nothing and leaving the
            // popup open, because DisposePopup is skipped.
            if (EnergyMngr.Energy >= EnergyMngr.MaxEnergy)
                return;
            
            // For example, 20 diamonds leaves 5, and energy jumps straight to MaxEnergy whatever
            // its current value.
            DiamondMngr.Diamond -= 15;
            EnergyMngr.Energy = EnergyMngr.MaxEnergy;
        }
        else 
        {
            Instantiate(StorePopup);
        }

        DisposePopup();
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    { 
   
    }
}
