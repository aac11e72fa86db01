/*
 * Exposes over WCF a single ProductStatus query with no arguments.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract]
    public interface IProductStatusService
    {
        [OperationContract]
        ProductStatus GetProductStatus();
    }
}
