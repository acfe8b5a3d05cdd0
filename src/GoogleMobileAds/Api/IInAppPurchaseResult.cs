namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an In-App Purchase result. You will receive a callback to this interface
    /// when a user triggers an in-app purchase that is defined within AdMob.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the In-App Purchase's product identifier.
        /// </summary>
        /// <returns>The product identifier.</returns>
        string ProductId { get; }

        /// <summary>
        /// Finish the In-App Purchase.
        /// </summary>
        void FinishPurchase();
    }
}
