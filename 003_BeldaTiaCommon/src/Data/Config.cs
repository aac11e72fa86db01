namespace BeldaTia.Common.Data.Config
{
    // The telemetry data classes open this namespace; the settings they describe are read by
    // the call-home module, so it declares nothing of its own.
}
