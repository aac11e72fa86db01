namespace BeldaTia.SettingsImporterTool.SettingsImporterService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="SettingsImporterService.ISettingsImporterService")]
    public interface ISettingsImporterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/ISettingsImporterService/ExportSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/ISettingsImporterService/ExportSettingsResponse" +
            "")]
        byte[] ExportSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/ISettingsImporterService/ImportSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/ISettingsImporterService/ImportSettingsResponse" +
            "")]
        void ImportSettings(byte[] settings, BeldaTia.SettingsImporterTool.SettingsImporterService.SettingsImporterOptions options);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SettingsImporterOptions", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.FlagsAttribute()]
    public enum SettingsImporterOptions {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllReportSettings = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationSettings = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoUpdateSettings = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseSettings = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LoggingSettings = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotificationsSettings = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OptionsSettings = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebCategorizationSettings = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllGeneralSettings = 254,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebFilteringPolicies = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebBrowsingPolicies = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstantMessagingPolicies = 1024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StreamingMediaPolicies = 2048,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SearchEnginePolicies = 4096,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirusScanningPolicies = 8192,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecurityEngines = 16384,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadControlPolicies = 32768,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysBlocked = 65536,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysAllowed = 131072,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoteFilteringPolicies = 262144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllPolicySettings = 524032,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllAlerts = 524288,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralProxySettings = 1048576,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HTTPSSettings = 2097152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProxyCacheSettings = 4194304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllProxySettings = 7340032,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllSettings = 8388606,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 8388607,
    }
}
