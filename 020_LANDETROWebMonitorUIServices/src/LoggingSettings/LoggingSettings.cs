/*
 * Declares the WCF contract for reading and replacing the logging options as one object, and the
 * enums for logging state and for the kinds of entity that logging can target.
 */
#region Using Directives

using System.Runtime.Serialization;
using System.ServiceModel;

using LANDETRO.WebMonitor.UI.Services.Models;

#endregion

namespace LANDETRO.WebMonitor.UI.Services.LoggingSettings
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ConfigurationName = "LoggingSettings.ILoggingSettingsService")]
    public interface ILoggingSettingsService
    {
        [OperationContract]
        LoggingOptions GetLoggingSettings();

        /// <summary>
        /// Void but not one-way, so the caller waits for the reply and gets any fault, but no
        /// success flag comes back.
        /// </summary>
        [OperationContract]
        void UpdateLoggingSettings(LoggingOptions settings);
    }
    
    [DataContract(Name = "LoggingStatus", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingStatus
    {
        [EnumMember]
        Enabled,
        [EnumMember] 
        Disabled,
        [EnumMember] 
        Custom
    }

    [DataContract(Name = "LoggingEntityType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingEntityType
    {
        [EnumMember]
        User,
        [EnumMember]
        Group,
        [EnumMember]
        IP,
        [EnumMember]
        IPRange
    }
}
