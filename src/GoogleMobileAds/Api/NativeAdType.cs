/*
 * Native ad kinds for GoogleMobileAds; only CustomTemplate is defined.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
