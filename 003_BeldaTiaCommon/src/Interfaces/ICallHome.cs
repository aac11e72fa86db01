/*
 * Contract with two call-home calls that return int; the old key for LicenseKeyChange is optional
 * and defaults to null.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface ICallHome
    {
        int BuyNow();
        int LicenseKeyChange(string oldLicenseKey = null);
    }
}
