/*
 * Contract for sending a telemetry XML document along with call-home data.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Xml;
    using BeldaTia.Common.Data;

    public interface ITelemetryTransmitter
    {
        void SendTelemetry(XmlDocument xmlDoc, CallHomeData callHomeData);
    }
}
