/*
 * Store popup that fills six gem product cards from IAPManager product metadata in Awake and
 * forwards purchase buttons to IAPManager by product id. GoExchange replaces this popup with the
 * diamond-to-coin exchange popup.
 */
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
        string title;

        // Each card repeats the same steps: the title with everything from the first '(' onward
        // removed, then the localized price string.
        title = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedTitle;
        // For example, "100 Gems (App)" becomes "100 Gems " with its trailing space, because
        // Substring stops just before the parenthesis; a title without '(' is used whole.
        BlueHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        BluePrice.text = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedPriceString;

        title = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedTitle;
        RedHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        RedPrice.text = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedPriceString;

        title = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedTitle;
        GreenHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        GreenPrice.text = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedPriceString;

        title = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedTitle;
        PinkHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        PinkPrice.text = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedPriceString;

        title = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedTitle;
        YellowHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        YellowPrice.text = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedPriceString;

        title = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedTitle;
        PurpleHeader.text = (title.IndexOf("(") == -1) ? title : title.Substring(0, title.IndexOf("("));
        PurplePrice.text = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedPriceString;
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    public void BuyAttempt(string id)
    {
        // The id string is passed to IAPManager unchanged.
        IAPManager.Instance.OnPurchaseClicked(id); 
    }

    public void GoExchange()
    {
        // The exchange popup is created before this one is destroyed; Destroy takes effect at the
        // end of the frame.
        Instantiate(Exchange);
        DisposePopup();
    }
}
