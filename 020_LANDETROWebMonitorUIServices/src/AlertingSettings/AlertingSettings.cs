#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.AlertingSettings {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="AlertingSettings.IAlertingSettingsService")]
    public interface IAlertingSettingsService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/GetActionAlertsSetting" +
            "s", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/GetActionAlertsSetting" +
            "sResponse")]
        System.Collections.Generic.List<ActionAlertSettings> GetActionAlertsSettings();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/GetActionAlert", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/GetActionAlertRes" +
            "ponse")]
        ActionAlertSettings GetActionAlert(int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/UpdateActionAlert" +
            "", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/UpdateActionAlertResp" +
            "onse")]
        bool UpdateActionAlert(ActionAlertSettings actionAlert);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/SetActionAlertStat" +
            "e", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/SetActionAlertStat" +
            "eResponse")]
        bool SetActionAlertState(int id, bool flag);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/RemoveActionAlert" +
            "", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAlertingSettingsService/RemoveActionAlertRe" +
            "sponse")]
        bool RemoveActionAlert(int id);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PriorityType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum PriorityType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hight = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityAlertType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.FlagsAttribute()]
    public enum SecurityAlertType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GaldeRel = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Antiphishing = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Antivirus = 4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimeIntervalType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hourly = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daily = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weekly = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserEntityType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Group = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IPAddress = 2,
    }
}

#pragma warning restore 1591
