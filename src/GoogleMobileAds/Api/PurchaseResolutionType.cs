/*
 * Outcome codes with explicit values 0 to 3; Failure is the default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Result of an In-App Purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
