/*
 * A network device's name, description and IP list, sent as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class NetworkDevice
    {
        [DataMember]
        public string DeviceName;

        [DataMember]
        public string DeviceDescription;

        [DataMember]
        public IEnumerable<string> DeviceIps;

        public override string ToString()
        {
            // DeviceIps is left out of the text, so two devices that differ only in their IPs
            // print the same.
            return string.Format( "DeviceName: {0}, DeviceDescription: {1}", DeviceName, DeviceDescription );
        }
    }
}
