/*
 * Declares the WCF contract for reading and writing general settings, mostly as Get/Set pairs,
 * plus enums used by those settings. Setters return bool and take the whole value or settings
 * object, so a caller reads with the getter, changes fields and sends the object back. Unlike the
 * other contracts here, the service contract sets no Namespace. It therefore falls under the WCF
 * default namespace, and its actions are built from that.
 */
#region Using Directives

using System.Runtime.Serialization;
using System.ServiceModel;

using LANDETRO.WebMonitor.UI.Services.Models;

#endregion


namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings
{
    [ServiceContract(ConfigurationName = "GeneralSettings.IGeneralSettingsService")]
    public interface IGeneralSettingsService
    {
        [OperationContract]
        AccessControlData GetAccessControlData();

        /// <summary>
        /// Takes the full access control object, the same type GetAccessControlData returns, rather
        /// than a single change.
        /// </summary>
        [OperationContract]
        bool UpdateAccessControlData(AccessControlData data);

        [OperationContract]
        bool GetSafeSearchState();

        [OperationContract]
        bool SetSafeSearchState(bool newState);

        [OperationContract]
        string GetLicenseKey();

        [OperationContract]
        bool SetLicenseKey(string newKey);

        [OperationContract]
        ApplicationInfo GetApplicationInfo();

        [OperationContract]
        SupportedLanguages GetUserPagesLanguage();

        [OperationContract]
        bool SetUserPagesLanguage(SupportedLanguages language);

        /// <summary>
        /// Retention, cache and whitelist values are bare ints, and the contract fixes no unit or
        /// range for them.
        /// </summary>
        [OperationContract]
        int GetDataRetention();

        [OperationContract]
        bool SetDataRetention(int value); 

        [OperationContract]
        int GetDetailedDataRetention();

        [OperationContract]
        bool SetDetailedDataRetention(int value);

        [OperationContract]
        int GetFileScanningCache();

        [OperationContract]
        bool SetFileScanningCache(int value);

        [OperationContract]
        int GetTemporaryWhiteListHours();

        [OperationContract]
        bool SetTemporaryWhiteListHours(int value);

        [OperationContract]
        string GetProxyArrayIpAddress();

        [OperationContract]
        bool SetProxyArrayIpAddress(string value);

        [OperationContract]
        bool GetWebCategorizationState();

        [OperationContract]
        bool SetWebCategorizationState(bool newState);

        [OperationContract]
        NotificationsSettingsData GetAlertingSettings();

        [OperationContract]
        bool SetAlertingSettings(NotificationsSettingsData settings);

        /// <summary>
        /// The password is fetched by its own call, apart from the notification settings object
        /// handled by the pair above.
        /// </summary>
        [OperationContract]
        string GetAlertingServerPassword();

        [OperationContract]
        AnonymizationSettings GetAnonimizationSettings();

        [OperationContract]
        bool SetAnonimizationSettings(AnonymizationSettings settings);

        [OperationContract]
        bool ValidateAnonimizationPassword(bool firstPassword, string password);

        [OperationContract]
        InfoModalFlags GetInfoModalFlags();
        
        [OperationContract]
        DatabaseSettings GetDatabaseSettings();

        [OperationContract]
        bool SetDatabaseSettings(DatabaseSettings settings);

        [OperationContract]
        SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings();

        [OperationContract]
        bool SetSearchTermsMonitoringSettings(SearchTermsMonitoringSettings settings);

        /// <summary>
        /// This on/off state is a separate bool pair, apart from the settings object handled by the
        /// two calls above.
        /// </summary>
        [OperationContract]
        bool GetSearchTermsMonitoringState();

        [OperationContract]
        bool SetSearchTermsMonitoringState(bool state);	
    }

    /// <summary>
    /// Members have implicit values 0 to 2 in order, so Standalone is the default.
    /// </summary>
    [DataContract(Name = "BeldaTiaVersionType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BeldaTiaVersionType
    {
        [EnumMember]
        Standalone,
        [EnumMember]
        ISA2006,
        [EnumMember]
        TMG
    }

    /// <summary>
    /// Implicit values run 0 to 13 in declaration order, with English as 0 and the default.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SupportedLanguages
    {
        [EnumMember]
        English, 
        [EnumMember]
        SimplifiedChinese, 
        [EnumMember]
        TraditionalChinese,
        [EnumMember]
        French,
        [EnumMember]
        German,
        [EnumMember]
        Italian,
        [EnumMember]
        Russian,
        [EnumMember]
        Spanish,
        [EnumMember]
        Arabic,
        [EnumMember]
        Dutch,
        [EnumMember]
        Portugese,
        [EnumMember]
        Polish,
        [EnumMember]
        Turkish,
        [EnumMember]
        Czech
    }

    /// <summary>
    /// Windows authentication is member 0 and so the default value.
    /// </summary>
    [DataContract(Name = "AuthentificationType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType
    {
        [EnumMember]
        WindowsAuthentification,
        [EnumMember]
        SQLServerAuthentification,
        [EnumMember]
        FirebirdAuthentification
    }

    /// <summary>
    /// Inside this namespace the unqualified name DatabaseType means this enum, with Firebird and
    /// MsSql. It does not mean the Models enum of the same name imported by the using directive,
    /// because members of the enclosing namespace are found before imported ones.
    /// </summary>
    [DataContract(Name = "DatabaseType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType
    {
        [EnumMember]
        Firebird,
        [EnumMember]
        MsSql
    }

    /// <summary>
    /// User is member 0 and the default.
    /// </summary>
    [DataContract(Name = "UserEntityType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType
    {
        [EnumMember]
        User,
        [EnumMember]
        Group,
        [EnumMember]
        IPAddress
    }
}
