#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.CallHome {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="CallHome.ICallHomeService")]
    public interface ICallHomeService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/ICallHomeService/BuyNow", ReplyAction="http://www.landetro.com/WebMonitor/Services/ICallHomeService/BuyNowResponse")]
        int BuyNow();
    }
}

#pragma warning restore 1591
