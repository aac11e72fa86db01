/*
 * Plain telemetry record: the transparent proxy switch, with its authentication type kept as text.
 */
using System;

namespace BeldaTia.Common.Data
{
    public class TransparentProxyTelemetryData
    {      
        public Boolean IsEnabled { get; set; }

        public String AuthenticationType { get; set; }
    }
}
