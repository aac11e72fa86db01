/*
 * Exposes over WCF the reading and resetting of web browsing threshold data for a policy name and
 * username, plus a reset of all such data.
 */
namespace BeldaTia.Core
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IWebBrowsingService
    {
        [OperationContract]
        IEnumerable<WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string username);

        [OperationContract]
        void ResetWebBrowsingData(string policyName, string username);

        [OperationContract]
        void ResetAllWebBrowsingData();
    }
}
