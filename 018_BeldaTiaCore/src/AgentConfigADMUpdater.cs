using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common.Interfaces;
using landetro.keys.products;

namespace BeldaTia.Core
{
    /// <summary>
    /// Shared creation means one instance serves every importer, so it must hold no per-call state
    /// beyond its imports.
    /// </summary>
    [Export(typeof(IAgentConfigADMUpdater))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class AgentConfigADMUpdater : IAgentConfigADMUpdater
    {
        // const values

        // exported config ADM file template
        private const string AgentConfigADMTemplateFileName = ("LANDETROWebMonitorAgentSettingsTemplate.adm");

        // exported config ADM file name
        private const string AgentConfigADMFileName = ("LANDETROWebMonitorAgentSettings.adm");

        // key value in config agent ADM file for server address
        private const string AgentServerAddressKey = ("%ServerAddress%");

        // key value in config agent ADM file for server port
        private const string AgentServerPortKey = ("%ServerPort%");

        // agent folder name in application root folder
        private const string AgentFolderName = "Agent";

        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        [Import]
        public IAgentListenerSettingsManager AgentListenerSettingsManager { get; set; }

        #region IAgentConfigADMUpdater Members
        /// <summary>
        /// Any failure, such as a missing template, an unreadable settings source or a write error,
        /// is only traced as an error and never reaches the caller.
        /// </summary>
        public void UpdateConfigADM()
        {
            try
            {
                // Settings are read before the template is opened, so a failure in either leaves
                // the existing output file untouched.
                ExecuteUpdate(ReadAgentSettings());
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to update Agent Configuration ADM: {0}", e);
            }
        }
        #endregion

        // update the agent's config adm file with the provided agent settings
        private void ExecuteUpdate(AgentSettings agentSettings)
        {
            // The address is written quoted and the port bare, e.g. "ServerAddress=\"WEB01\"" and
            // "ServerPort=5000".
            string serverAddressFormat = "ServerAddress=\"{0}\"";
            string serverPortFormat = "ServerPort={0}";

            // The template is read fresh on every call and is never modified, so repeated updates
            // always start from the placeholders.
            string agentConfigADMText = File.ReadAllText(GetAgentConfigADMPath(AgentConfigADMTemplateFileName));

            // Replace substitutes every occurrence of the placeholder; if the template lacks it,
            // the text passes through unchanged.
            agentConfigADMText = agentConfigADMText.Replace(AgentServerAddressKey, string.Format(serverAddressFormat, agentSettings.serverName));
            agentConfigADMText = agentConfigADMText.Replace(AgentServerPortKey, string.Format(serverPortFormat, agentSettings.portNumber));

            // Overwrites any previous output file in full.
            File.WriteAllText(GetAgentConfigADMPath(AgentConfigADMFileName), agentConfigADMText);
        }

        // read the required agent settings
        private AgentSettings ReadAgentSettings()
        {
            AgentSettings agentSettings;

            // The port is kept as text so it can be formatted straight into the template.
            agentSettings.portNumber = AgentListenerSettingsManager.GetSettings().Port.ToString();

            // The local machine name is used as the address agents connect to.
            agentSettings.serverName = Environment.MachineName;

            return agentSettings;
        }

        // returns the full path of the required agent file
        private string GetAgentConfigADMPath(string fileName)
        {
            string applicationPath = GeneralSettings.GetApplicationInfo().ApplicationPath;
            // Both files sit in the Agent folder under the application path, e.g.
            // <appPath>\Agent\<fileName>.
            return Path.Combine(applicationPath, AgentFolderName, fileName);
        }

        // the struct that holds agent settings
        private struct AgentSettings
        {
            public string serverName;
            public string portNumber;
        }
    }
}
