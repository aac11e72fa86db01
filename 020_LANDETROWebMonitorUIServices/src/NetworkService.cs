using System;
using System.Net;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.Network;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class NetworkService
    {
        /// <summary>
        /// An address range ("a-b") or an address needs no call; any other name is looked up as a
        /// user or group. A name the network does not know gives None when validate is set and is
        /// taken as a user otherwise.
        /// </summary>
        public PolicyUserType GetPolicyUserType(string name, bool validate)
        {
            IPAddress address;
            var range = name.Split('-');
            if (range.Length == 2 && IPAddress.TryParse(range[0].Trim(), out address) && IPAddress.TryParse(range[1].Trim(), out address))
            {
                return PolicyUserType.IpRange;
            }

            if (IPAddress.TryParse(name, out address))
            {
                return PolicyUserType.Ip;
            }

            var client = new NetworkServiceClient();
            try
            {
                client.Open();
                var entity = client.ValidateUserOrGroup(name);
                client.Close();

                if (entity == null)
                {
                    return validate ? PolicyUserType.None : PolicyUserType.User;
                }

                return entity.Type == NetworkEntityType.Group ? PolicyUserType.Group : PolicyUserType.User;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }
    }
}
