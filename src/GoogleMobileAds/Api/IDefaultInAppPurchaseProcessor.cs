namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface used to process default In-App Purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles the In-App Purchase result, which was processed using
        /// AdMob's backend implementation.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether this instance is valid purchase the specified sku.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">The In-App Purchase SKU to validate.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public RSA key used to verify in-app billing purchases.
        /// </summary>
        /// <value>The public RSA key.</value>
        string AndroidPublicKey { get; }
    }
}
