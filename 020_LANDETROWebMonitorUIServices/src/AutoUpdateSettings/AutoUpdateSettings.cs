#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EngineType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BitDefender = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kaspersky = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vipre = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BrightCloud = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AntiPhishing = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GaldeRel = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstantMessaging = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StreamingMedia = 8,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="AutoUpdateSettings.IAutoUpdateSettingsService")]
    public interface IAutoUpdateSettingsService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateSettingsService/GetAutoUpdateSe" +
            "ttings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateSettingsService/GetAutoUpdateSe" +
            "ttingsResponse")]
        EngineAutoUpdateSettings GetAutoUpdateSettings(EngineType engineType);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateSettingsService/SetAutoUpdateSe" +
            "ttings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateSettingsService/SetAutoUpdateSe" +
            "ttingsResponse")]
        bool SetAutoUpdateSettings(EngineType engineType, EngineAutoUpdateSettings settings);
    }
}

#pragma warning restore 1591
