using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace LANDETRO.WebMonitor.UI.Services.ApplicationsSettings
{
    [ServiceContract(ConfigurationName = "ApplicationsSettings.IApplicationsSettingsService")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IApplicationsSettingsService
    {
        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetAllApplications", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetAllApplicationsResponse")]
        Application[] GetAllApplications(int startElement, int numberOfElements);

        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetApplications", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetApplicationsResponse")]
        Application[] GetApplications(string namePrefix, int startElement, int numberOfElements);
        
        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetApplicationById", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetApplicationByIdResponse")]
        Application GetApplicationById(string appId);
        
        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetApplicationByName", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetApplicationByNameResponse")]
        Application GetApplicationByName(string appName);
        
        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetApplicationsByCategory", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetApplicationsByCategoryResponse")]
        Application[] GetApplicationsByCategory(string category);
        
        [OperationContract(Action="http://tempuri.org/IApplicationsSettingsService/GetApplicationCategories", ReplyAction="http://tempuri.org/IApplicationsSettingsService/GetApplicationCategoriesResponse")]
        string[] GetApplicationCategories();
    }
}
