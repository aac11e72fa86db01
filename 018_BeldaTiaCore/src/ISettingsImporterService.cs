/*
 * Exposes over WCF settings export as a byte array, and an import that takes such a byte array
 * together with SettingsImporterOptions.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface ISettingsImporterService
    {
        [OperationContract]
        byte[] ExportSettings();

        [OperationContract]
        void ImportSettings(byte[] settings, SettingsImporterOptions options);
    }
}
