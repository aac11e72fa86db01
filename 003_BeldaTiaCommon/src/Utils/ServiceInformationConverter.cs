/*
 * Maps each BeldaTiaService value to the name of the service used for it; for example, Core maps
 * to BeldaTiaService.
 */
using System;
using System.Collections.Generic;

using BeldaTia.Common.Data; 

namespace BeldaTia.Common.Utils
{
    public static class ServiceInformationConverter
    {
        private static Dictionary<BeldaTiaService, String> serviceNameConvertor =
            new Dictionary<BeldaTiaService, string>
            {
                { BeldaTiaService.Core, "BeldaTiaService" },
                { BeldaTiaService.Proxy, "LANDETROProxy" },
                { BeldaTiaService.ISA, ""  },
                { BeldaTiaService.TMG, "fwsrv" }
            };

        public static String ToServiceName(this BeldaTiaService service)
        {
            // Values missing from the table throw ArgumentOutOfRangeException instead of returning
            // a default.
            if(serviceNameConvertor.ContainsKey(service))
            {
                return serviceNameConvertor[service];
            }
            throw new ArgumentOutOfRangeException(string.Format("Unknown BeldaTia service: {0}", service));
        }
    }
}
