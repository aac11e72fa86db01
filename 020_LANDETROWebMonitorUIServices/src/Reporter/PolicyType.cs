namespace LANDETRO.WebMonitor.UI.Services.Reporter {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="PolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum PolicyType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filter = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 2,
    }
}
