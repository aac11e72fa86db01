/*
 * Interface for being handed license status as LicensingInformation.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Core.Licensing {
    public interface LicenseStatusNotifier {
        void NotifyLicenseStatus(LicensingInformation licenseInfo);
    }
}
