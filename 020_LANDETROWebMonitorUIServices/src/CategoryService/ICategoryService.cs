#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.CategoryService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="CategoryService.ICategoryService")]
    public interface ICategoryService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/ICategoryService/GetCategory", ReplyAction="http://www.landetro.com/WebMonitor/Services/ICategoryService/GetCategoryResponse")]
        CategoryData GetCategory(string url);
    }
}

#pragma warning restore 1591
