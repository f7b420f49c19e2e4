/*
 * Declares three license scopes, user, platform and device, numbered zero to two.
 */
namespace GetJar.Android.SDK.Unity
{
    public enum LicenseScope
    {
        USER = 0,
        PLATFORM = 1,
        DEVICE = 2,
    }
}
