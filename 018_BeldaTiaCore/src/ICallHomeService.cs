namespace BeldaTia.Core
{
    #region Using Directives

    using System.ServiceModel;

    #endregion

    /// <summary>
    /// Defines the interface for CallHome service.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface ICallHomeService
    {
        /// <summary>
        /// The int result is defined by the service; this contract gives no meaning to particular
        /// values.
        /// </summary>
        [OperationContract]
        int BuyNow();
    }
}
