/*
 * Sends each change of the application control policies to every imported IAppControlComm part so
 * that it reloads the new list. Gateway settings changes only go to the verbose trace. MEF must
 * compose AppControlComms before either Fire method runs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [Export(typeof(IAppEventListener))]
    internal class AppEventListener : IAppEventListener
    {
        /// <summary>
        /// MEF fills this with every export it finds; with none, the loop below does nothing.
        /// </summary>
        [ImportMany]
        private IEnumerable<IAppControlComm> AppControlComms { get; set; }

        public void FireAppControlRulesChanged(ApplicationPoliciesList policiesList)
        {
            foreach(var appControlComm in this.AppControlComms)
            {
                appControlComm.ReloadApplicationControlPolicies(policiesList);
            }
        }

        /// <summary>
        /// No part listens to gateway settings changes yet, so the change is only traced.
        /// </summary>
        public void FireGatewaySettingsChanged(GatewaySettingsData settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Gateway settings changed: {0}", settings);
        }
    }
}
