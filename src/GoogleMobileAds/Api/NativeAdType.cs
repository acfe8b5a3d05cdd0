namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes a native ad's type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native template ad defined on the DFP backend.
        /// </summary>
        CustomTemplate
    }
}
