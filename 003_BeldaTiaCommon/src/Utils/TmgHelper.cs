/*
 * Reports whether either the Fwsrv or the W3Proxy service registry key holds an ImagePath value,
 * using a registry helper supplied through MEF import.
 */
namespace BeldaTia.Common.Utils
{
    using System.ComponentModel.Composition;
    using BeldaTia.Common.Interfaces;

    [Export(typeof (ITmgHelper))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TmgHelper : ITmgHelper
    {
        [Import]
        public IRegistryHelper RegistryHelper { get; set; }

        /// <summary>
        /// Fwsrv is checked first and short-circuits; any value other than the empty string counts
        /// as installed. RegistryHelper must be set by composition before this is called.
        /// </summary>
        public bool IsIsaTmgInstalled()
        {
            string firewallServicePath = "SYSTEM\\CurrentControlSet\\Services\\Fwsrv";
            string w3ProxyPath = "SYSTEM\\CurrentControlSet\\Services\\W3Proxy";
            string key = "ImagePath";

            var value = this.RegistryHelper.GetValue(firewallServicePath, key);
            if (value != string.Empty)
            {
                return true;
            }

            value = this.RegistryHelper.GetValue(w3ProxyPath, key);
            if (value != string.Empty)
            {
                return true;
            }

            return false;
        }
    }
}
