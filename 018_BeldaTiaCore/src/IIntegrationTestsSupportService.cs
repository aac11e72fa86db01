/*
 * Declares WCF operations for anonymizing and de-anonymizing entity names, and for triggering data
 * retention with two day counts.
 */
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]   
    public interface IIntegrationTestsSupportService
    {
        [OperationContract]
        string AnonymizeEntity(EntityType type, string name);

        [OperationContract]
        string AnonymizeSearchEntity(SearchEntityType type, string name);

        /// <summary>
        /// The default of true applies only to callers compiled against this interface, not to
        /// clients that work from the service's metadata.
        /// </summary>
        [OperationContract]
        string DeAnonymizeEntity(EntityType type, string name, bool setNameIfNotFound = true);

        [OperationContract]
        void TriggerDataRetention(int daysToKeep, int detailedDaysToKeep); 
    }
}
