/*
 * Gender values numbered from 0, with Unknown as the default.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }
}
