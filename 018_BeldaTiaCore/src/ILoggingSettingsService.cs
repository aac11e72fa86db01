/*
 * Exposes over WCF the reading of LoggingOptions and the replacing of them; the update returns
 * void, so unlike most setters here it reports no success flag.
 */
namespace BeldaTia.Core
{
    #region Usings

    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface ILoggingSettingsService
    {
        [OperationContract]
        LoggingOptions GetLoggingSettings();

        [OperationContract]
        void UpdateLoggingSettings(LoggingOptions settings);
    }
}
