/*
 * Declares the WCF licensing contract the UI uses to read license details, fetch a status text per
 * LicensingStatusType and check for an OEM license, with the enums it uses.
 */
#region Using Directives

using System.Runtime.Serialization;
using System.ServiceModel;

using LANDETRO.WebMonitor.UI.Services.Models;

#endregion


namespace LANDETRO.WebMonitor.UI.Services.Licensing
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ConfigurationName = "Licensing.ILicensingService")]
    public interface ILicensingService
    {
        [OperationContract]
        LicensingInformation GetLicensingInformation();

        /// <summary>
        /// Returns text rather than a structured value, one call per status type.
        /// </summary>
        [OperationContract]
        string GetLicensingStatusString(LicensingStatusType type);

        [OperationContract]
        bool IsOEMLicense();
    }
    
    /// <summary>
    /// Evaluation is member 0, so an unset value reads as an evaluation license.
    /// </summary>
    [DataContract(Name = "LicensingStatus", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LicensingStatus
    {
        [EnumMember]
        Evaluation,
        [EnumMember]
        Active,
        [EnumMember]
        CheckFailed,
        [EnumMember]
        MaintenanceExpired,
        [EnumMember]
        ExpiredEvaluation,
        [EnumMember]
        DifferentVersion,
        [EnumMember]
        DifferentEdition
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a named member.
    /// </summary>
    [DataContract(Name = "LicensingStatusType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LicensingStatusType
    {
        [EnumMember]
        LicenseStatus = 1,
        [EnumMember]
        MaintenanceAgreement = 2,
        [EnumMember]
        LicensedUsers = 3,
        [EnumMember]
        DetectedUsers = 4,
        [EnumMember]
        NotUsed = 5
    }
}
