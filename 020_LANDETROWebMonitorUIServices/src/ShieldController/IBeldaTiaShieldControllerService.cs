namespace LANDETRO.WebMonitor.UI.Services.ShieldController
{
    using System.ServiceModel;

    /// <summary>
    /// Shield Controller Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): IBeldaTiaShieldControllerService
    /// Service Application Namespace: http://tempuri.org/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ShieldController.IBeldaTiaShieldControllerService")]
    public interface IBeldaTiaShieldControllerService
    {
        /// <summary>
        /// Starts BeldaTia Shield redirection.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaShieldControllerService/StartRedirection", ReplyAction = "http://tempuri.org/IBeldaTiaShieldControllerService/StartRedirectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ShieldController.ShieldExceptionFault), Action = "http://tempuri.org/IBeldaTiaShieldControllerService/StartRedirectionShieldExcepti" +
            "onFaultFault", Name = "ShieldExceptionFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        void StartRedirection();

        /// <summary>
        /// Stops BeldaTia Shield redirection.
        /// </summary>
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ShieldController.ShieldExceptionFault), Action = "http://tempuri.org/IBeldaTiaShieldControllerService/StopRedirectionShieldExceptio" +
            "nFaultFault", Name = "ShieldExceptionFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaShieldControllerService/StopRedirection", ReplyAction = "http://tempuri.org/IBeldaTiaShieldControllerService/StopRedirectionResponse")]
        void StopRedirection();

        /// <summary>
        /// Checks the configured filters.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaShieldControllerService/CheckConfiguredFilters", ReplyAction = "http://tempuri.org/IBeldaTiaShieldControllerService/CheckConfiguredFiltersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ShieldController.ShieldExceptionFault), Action = "http://tempuri.org/IBeldaTiaShieldControllerService/CheckConfiguredFiltersShieldExce" +
            "ptionFaultFault", Name = "ShieldExceptionFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        bool CheckConfiguredFilters();
    }
}
