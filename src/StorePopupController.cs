using UnityEngine;
using System;
using UnityEngine.UI;

public class StorePopupController : MonoBehaviour 
{
    public Text BlueHeader;
    public Text BluePrice;

    public Text RedHeader;
    public Text RedPrice;

    public Text GreenHeader;
    public Text GreenPrice;

    public Text PinkHeader;
    public Text PinkPrice;

    public Text YellowHeader;
    public Text YellowPrice;

    public Text PurpleHeader;
    public Text PurplePrice;

    public GameObject Exchange;

    void Awake()
    {
        string tempPrice;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedTitle;
        BlueHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        BluePrice.text = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedPriceString;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedTitle;
        RedHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        RedPrice.text = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedPriceString;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedTitle;
        GreenHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        GreenPrice.text = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedPriceString;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedTitle;
        PinkHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        PinkPrice.text = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedPriceString;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedTitle;
        YellowHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        YellowPrice.text = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedPriceString;

        tempPrice = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedTitle;
        PurpleHeader.text = (tempPrice.IndexOf("(") == -1) ? tempPrice : tempPrice.Substring(0, tempPrice.IndexOf("("));
        PurplePrice.text = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedPriceString;
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    public void BuyAttempt(string id)
    {
        IAPManager.Instance.OnPurchaseClicked(id); 
    }

    public void GoExchange()
    {
        Instantiate(Exchange);
        DisposePopup();
    }
}
