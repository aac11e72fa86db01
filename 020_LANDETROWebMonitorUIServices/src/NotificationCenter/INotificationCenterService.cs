namespace LANDETRO.WebMonitor.UI.Services.NotificationCenter
{
    /// <summary>
    /// Notification Center Service for WebMonitor.
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): INotificationCenterService
    /// Service Application Namespace: http://www.landetro.com/WebMonitor/Services/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="NotificationCenter.INotificationCenterService")]
    public interface INotificationCenterService {

        /// <summary>
        /// Allows the temporary access.
        /// </summary>
        /// <param name="notificationsData">The notifications center data.</param>
        /// <returns>
        /// Pairs of IDs and names.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/INotificationCenterService/AllowTemporaryAcces" +
            "s", ReplyAction="http://www.landetro.com/WebMonitor/Services/INotificationCenterService/AllowTemporaryAcces" +
            "sResponse")]
        System.Tuple<long, string>[] AllowTemporaryAccess(NotificationsCenterData notificationsData);

        /// <summary>
        /// Denies the temporary access.
        /// </summary>
        /// <param name="notificationsData">The notifications center data.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/INotificationCenterService/DenyTemporaryAcces" +
            "s", ReplyAction="http://www.landetro.com/WebMonitor/Services/INotificationCenterService/DenyTemporaryAcces" +
            "sResponse")]
        void DenyTemporaryAccess(NotificationsCenterData notificationsData);
    }
}
