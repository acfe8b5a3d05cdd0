namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for custom In-App Purchase ads.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the In-App Purchase product ID of the item to be purchased.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the In-App Purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
