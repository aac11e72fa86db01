namespace LANDETRO.WebMonitor.UI.Services.RelaySettings
{
    /// <summary>
    /// Relay Settings Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): IRelaySettingsService
    /// Service Application Namespace: http://tempuri.org/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "RelaySettings.IRelaySettingsService")]
    public interface IRelaySettingsService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRelaySettingsService/GetRelaySettings", ReplyAction = "http://tempuri.org/IRelaySettingsService/GetRelaySettingsResponse")]
        RelaySettings GetRelaySettings();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRelaySettingsService/SetRelaySettings", ReplyAction = "http://tempuri.org/IRelaySettingsService/SetRelaySettingsResponse")]
        void SetRelaySettings(RelaySettings relaySettings);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRelaySettingsService/CheckRelaySettings", ReplyAction = "http://tempuri.org/IRelaySettingsService/CheckRelaySettingsResponse")]
        RelayStatus CheckRelaySettings(RelaySettings unsavedRelaySettings);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRelaySettingsService/GetRelayStatus", ReplyAction = "http://tempuri.org/IRelaySettingsService/GetRelayStatusResponse")]
        RelayStatus GetRelayStatus();
    }
}
