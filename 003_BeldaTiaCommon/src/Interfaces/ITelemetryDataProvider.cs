/*
 * Contract for a source that returns telemetry data on request.
 */
namespace BeldaTia.Common.Interfaces
{
    using BeldaTia.Common.Data;

    public interface ITelemetryDataProvider
    {
        TelemetryData GetData();
    }
}
