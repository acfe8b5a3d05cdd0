/*
 * Popup that converts diamonds to coins at 20 coins per diamond. DiamondChanged keeps the input
 * field and the coin preview in step as the player types, and Exchange then subtracts the typed
 * diamonds and adds the number shown in the coin text. The preview is therefore the amount
 * actually credited.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangePopup : MonoBehaviour 
{
    public Text DiamondText;
    public Text CoinText;
    public InputField DiamondIF;

    DiamondManager DiamondMngr;
    CoinManager CoinMngr;
	
    
    void Start () 
    {
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
	}

    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    public void Exchange()
    {
        // An empty field counts as 0 here and in DiamondChanged.
        DiamondMngr.Diamond -= int.Parse((DiamondIF.text == string.Empty) ? "0" : DiamondIF.text);
        CoinMngr.Coin += int.Parse((CoinText.text == string.Empty) ? "0" : CoinText.text);

        DisposePopup();
    }

    public void DiamondChanged()
    {
        if (int.Parse((DiamondIF.text == string.Empty) ? "0" : DiamondIF.text) < 0)
            DiamondIF.text = "0";
        // Input at or above the balance is clamped to it; e.g. a balance of 7 and input of 10
        // becomes 7, previewing 140 coins.
        if (int.Parse((DiamondIF.text == string.Empty) ? "0" : DiamondIF.text) < DiamondMngr.Diamond) 
        {
            CoinText.text = ((int.Parse((DiamondIF.text == string.Empty) ? "0" : DiamondIF.text)) * 20).ToString();
        }
        else 
        {
            DiamondIF.text = DiamondMngr.Diamond.ToString();
            CoinText.text = ((int.Parse((DiamondIF.text == string.Empty) ? "0" : DiamondIF.text)) * 20).ToString();
        }
    }
}
