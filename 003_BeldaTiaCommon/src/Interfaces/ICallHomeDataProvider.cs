/*
 * Contract that builds CallHomeData for a CallHomeType, with an optional old license key that
 * defaults to null.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ICallHomeDataProvider
    {
        CallHomeData GetData(CallHomeType type, string oldLicenseKey = null);
    }
}
