/*
 * Declares a one-operation WCF contract that returns the ProductStatus model and is bound to its
 * endpoint through ConfigurationName.
 */
namespace LANDETRO.WebMonitor.UI.Services.ProductStatus
{
    using System.ServiceModel;
    using LANDETRO.WebMonitor.UI.Services.Models;

    [ServiceContract(ConfigurationName = "ProductStatus.IProductStatusService")]
    public interface IProductStatusService
    {
        [OperationContract]
        ProductStatus GetProductStatus();
    }
}
