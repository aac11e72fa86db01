namespace BeldaTia.Core
{
    using System.ServiceModel;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Defines the interface for Category service.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface ICategoryService
    {
        /// <summary>
        /// The URL is passed as a plain string, so callers must send it in whatever form the
        /// service expects.
        /// </summary>
        [OperationContract]
        CategoryData GetCategory(string url);
    }
}
