using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace LANDETRO.WebMonitor.UI.Services.AlertingSettings
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ActionAlertType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionAlertType
    {
        [EnumMember]
        BlockedCategoriesAlertSettings = 0,
        [EnumMember]
        AccessedCategoriesAlertSettings = 1,
        [EnumMember]
        WarnedAndProceededAnywayAlertSettings = 2,
        [EnumMember]
        BandwithAlertSettings = 3,
        [EnumMember]
        BandwithCategoriesAlertSettings = 4,
        [EnumMember]
        BandwithContentTypesAlertSettings = 5,
        [EnumMember]
        SecurityAlertSettings = 6
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AlertMonitoringType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AlertMonitoringType
    {
        [EnumMember]
        AllUsers = 0,
        [EnumMember]
        PerUser = 1
    }
}
