using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LANDETRO.WebMonitor.UI.Services.WebBrowsing
{
    [ServiceContract(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="WebBrowsing.IWebBrowsingService")]
    public interface IWebBrowsingService
    {
        [OperationContract(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/GetWebBrowsingData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/GetWebBrowsingDataResponse" +
            "")]
        List<WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string username);
        
        [OperationContract(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetWebBrowsingData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetWebBrowsingDataResponse" +
            "")]
        void ResetWebBrowsingData(string policyName, string username);
        
        [OperationContract(Action="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetAllWebBrowsingDa" +
            "ta", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebBrowsingService/ResetAllWebBrowsingDataRes" +
            "ponse")]
        void ResetAllWebBrowsingData();
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class WebBrowsingServiceClient : ClientBase<IWebBrowsingService>, IWebBrowsingService
    {
        public WebBrowsingServiceClient()
        {
        }

        public WebBrowsingServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public WebBrowsingServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public WebBrowsingServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public WebBrowsingServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public List<WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string username)
        {
            return Channel.GetWebBrowsingData(policyName, username);
        }

        public void ResetWebBrowsingData(string policyName, string username)
        {
            Channel.ResetWebBrowsingData(policyName, username);
        }

        public void ResetAllWebBrowsingData()
        {
            Channel.ResetAllWebBrowsingData();
        }
    }
}
