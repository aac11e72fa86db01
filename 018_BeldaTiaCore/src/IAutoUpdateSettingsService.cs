/*
 * Exposes over WCF the reading and writing of automatic update settings for one engine at a time,
 * keyed by EngineType; the setter reports success as a bool.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IAutoUpdateSettingsService
    {
        [OperationContract]
        EngineAutoUpdateSettings GetAutoUpdateSettings(EngineType engineType);

        [OperationContract]
        bool SetAutoUpdateSettings(EngineType engineType, EngineAutoUpdateSettings settings);
    }
}
