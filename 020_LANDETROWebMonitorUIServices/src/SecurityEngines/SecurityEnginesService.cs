namespace LANDETRO.WebMonitor.UI.Services.SecurityEngines
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// Engines types.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "EngineType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType : int
    {
        /// <summary>
        /// BitDefender engine enum.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        BitDefender = 1,

        /// <summary>
        /// AntiPhishing engine enum.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        AntiPhishing = 2,

        /// <summary>
        /// Kaspersky engine.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Kaspersky = 3,

        /// <summary>
        /// GaldeRel Engine.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        GaldeRel = 4,

        /// <summary>
        /// Categorization engine.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Categorization = 5,

        /// <summary>
        /// Patch scanner.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        PatchFiles = 6,
    }

    /// <summary>
    /// Security Engines Controller Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): ISecurityEnginesControllerService
    /// Service Application Namespace: http://tempuri.org/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SecurityEngines.ISecurityEnginesControllerService")]
    public interface ISecurityEnginesControllerService
    {
        /// <summary>
        /// Returns the current security engine status.
        /// </summary>
        /// <param name="engine">The engine whose state is to returned.</param>
        /// <returns>Identifies if the specific security engine is enabled(true) or disabled(false).</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/GetSecurityEngineState", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/GetSecurityEngineStateResponse")]
        bool GetSecurityEngineState(EngineType engine);

        /// <summary>
        /// Sets the new state of the security engine.
        /// </summary>
        /// <param name="engine">Specific handled engine that has its state changed.</param>
        /// <param name="newState">True to enable, false to disable.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/SetSecurityEngineState", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/SetSecurityEngineStateResponse")]
        void SetSecurityEngineState(EngineType engine, bool newState);

        /// <summary>
        /// Sets the web grade online lookup.
        /// </summary>
        /// <param name="isEnabled">The new state.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/SetWebGradeOnlineLookup", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/SetWebGradeOnlineLookupResponse")]
        void SetWebGradeOnlineLookup(bool isEnabled);

        /// <summary>
        /// Determines whether [is web grade online lookup enabled].
        /// </summary>
        /// <returns><c>True</c> if [is web grade online lookup enabled]; otherwise, <c>false</c>.</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/IsWebGradeOnlineLookupEnabled", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/IsWebGradeOnlineLookupEnabledResponse")]
        bool IsWebGradeOnlineLookupEnabled();

        /// <summary>
        /// Gets the kaspersky settings.
        /// </summary>
        /// <returns>Kaspersky settings.</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/GetKasperskySettings", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/GetKasperskySettingsResponse")]
        KasperskySettings GetKasperskySettings();

        /// <summary>
        /// Sets the kaspersky settings.
        /// </summary>
        /// <param name="newKasperskySettings">Kaspersky settings.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISecurityEnginesControllerService/SetKasperskySettings", ReplyAction = "http://tempuri.org/ISecurityEnginesControllerService/SetKasperskySettingsResponse")]
        void SetKasperskySettings(KasperskySettings newKasperskySettings);
    }
}
