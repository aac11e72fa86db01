namespace LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts
{
    using System.ServiceModel;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="StartupTasksAlerts.IStartUpTasksAlertSettingsService")]
    public interface IStartUpTasksAlertSettingsService
    {

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IStartUpTasksAlertSettingsService/GetStartUpTaskAlertLis" +
            "t", ReplyAction="http://www.landetro.com/WebMonitor/Services/IStartUpTasksAlertSettingsService/GetStartUpTaskAlertLis" +
            "tResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts.TaskAlert> GetStartUpTaskAlertList();
        
        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IStartUpTasksAlertSettingsService/DismissStartUpTaskAlertI" +
            "d", ReplyAction="http://www.landetro.com/WebMonitor/Services/IStartUpTasksAlertSettingsService/DismissStartUpTaskAlertI" +
            "dResponse")]
        void DismissStartUpTaskAlertId(string id);
    }
}
