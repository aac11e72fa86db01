namespace LANDETRO.WebMonitor.UI.Services.ServicesController
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// Beldatia service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "BeldaTiaService", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BeldaTiaService : int
    {
        /// <summary>
        /// Core service.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Core = 0,

        /// <summary>
        /// Proxy service.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Proxy = 1,

        [System.Runtime.Serialization.EnumMember]
        ISA = 2,

        [System.Runtime.Serialization.EnumMember]
        TMG = 3,
    }

    /// <summary>
    /// Services Controller Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): IBeldaTiaServicesControllerService
    /// Service Application Namespace: http://tempuri.org/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicesController.IBeldaTiaServicesControllerService")]
    public interface IBeldaTiaServicesControllerService
    {
        /// <summary>
        /// Validates the administrator credentials.
        /// </summary>
        /// <param name="user">Username</param>
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ServicesController.WrongPasswordFault), Action = "http://tempuri.org/IBeldaTiaServicesControllerService/ValidateAdminCredentialsWrongPassw" +
            "ordFaultFault", Name = "WrongPasswordFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ServicesController.UserNotAdministratorFault), Action = "http://tempuri.org/IBeldaTiaServicesControllerService/ValidateAdminCredentialsUserNotAdminist" +
            "ratorFaultFault", Name = "UserNotAdministratorFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaServicesControllerService/ValidateAdminCredentials", ReplyAction = "http://tempuri.org/IBeldaTiaServicesControllerService/ValidateAdminCredentialsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.ServicesController.UserNotFoundFault), Action = "http://tempuri.org/IBeldaTiaServicesControllerService/ValidateAdminCredentialsUserNotFound" +
            "FaultFault", Name = "UserNotFoundFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        void ValidateAdminCredentials(Credentials user);

        /// <summary>
        /// Restart the BeldaTia service.
        /// </summary>
        /// <param name="service">BeldaTia service.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaServicesControllerService/RestartService", ReplyAction = "http://tempuri.org/IBeldaTiaServicesControllerService/RestartServiceResponse")]
        void RestartService(BeldaTiaService service);

        /// <summary>
        /// Enables the service privilege.
        /// </summary>
        /// <param name="user">User.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaServicesControllerService/EnableServicePrivilege", ReplyAction = "http://tempuri.org/IBeldaTiaServicesControllerService/EnableServicePrivilegeResponse")]
        void EnableServicePrivilege(Credentials user);

        /// <summary>
        /// Sets the services credentials.
        /// </summary>
        /// <param name="credentials">New service credentials.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaServicesControllerService/SetServicesCredentials", ReplyAction = "http://tempuri.org/IBeldaTiaServicesControllerService/SetServicesCredentialsResponse")]
        void SetServicesCredentials(Credentials credentials);

        /// <summary>
        /// Restarts the core services.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBeldaTiaServicesControllerService/RestartServices", ReplyAction = "http://tempuri.org/IBeldaTiaServicesControllerService/RestartServicesResponse")]
        void RestartServices();
    }
}
