namespace LANDETRO.WebMonitor.UI.Services.WebBrowsing
{
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;

    [ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="WebBrowsing.IWebBrowsingService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IWebBrowsingService
    {

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/GetWebBrowsingData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/GetWebBrowsingDataResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.WebBrowsing.WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string username);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetWebBrowsingData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetWebBrowsingDataResponse")]
        void ResetWebBrowsingData(string policyName, string username);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetAllWebBrowsingData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetAllWebBrowsingDataResponse")]
        void ResetAllWebBrowsingData();
    }
}
