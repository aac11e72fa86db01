/*
 * Declares the WCF operations for reading application records: paged listing of all applications
 * or of those matching a name prefix, single lookups by id or by name, and lookups by category
 * along with the list of categories.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ServiceContract] 
    public interface IApplicationsSettingsService
    {
        [OperationContract]
        IEnumerable<Application> GetAllApplications(int startElement, int numberOfElements);
        
        [OperationContract]
        IEnumerable<Application> GetApplications(string namePrefix, int startElement, int numberOfElements);

        [OperationContract]
        Application GetApplicationById(string appId);

        [OperationContract]
        Application GetApplicationByName(string appName);
        
        [OperationContract]
        IEnumerable<Application> GetApplicationsByCategory(string category);

        [OperationContract]
        IEnumerable<string> GetApplicationCategories();
    }
}
