/*
 * Exposes over WCF a licensing information object, a status string for a LicensingStatusType, and
 * a bool flag for an OEM license.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface ILicensingService
    {
        [OperationContract]
        LicensingInformation GetLicensingInformation();

        [OperationContract]
        string GetLicensingStatusString(LicensingStatusType type);

        [OperationContract]
        bool IsOEMLicense();
    }
}
