/*
 * Keeps one shared copy of the agent listener settings, backed by AgentListenerSettings.xml in the
 * application's Data folder. The constructor either writes a default configuration when that file
 * is absent, or deserializes the file and replaces the install-folder placeholder in the logs
 * path. GetSettings and UpdateSettings read and replace the in-memory object under a lock, and
 * each update is written back to the file before the lock is released.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// The shared creation policy makes MEF give every importer this single instance, so all
    /// callers see the same settings object.
    /// </summary>
    [Export(typeof(IAgentListenerSettingsManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentListenerSettingsManager : IAgentListenerSettingsManager
    {
        private AgentListenerSettings agentListenerSettings;
        /// <summary>
        /// Guards reads and replacements of agentListenerSettings; the constructor touches the
        /// field without it.
        /// </summary>
        private readonly object agentListenerSettingsSyncObject = new object();
        private ISerializer<AgentListenerSettings> agentListenerSettingsSerializer;

        private IFile fileWrapper;
        private string agentListenerSettingsFilePath;

        [ImportingConstructor]
        public AgentListenerSettingsManager(IFile fileWrapper, IGeneralSettings generalSettings)
            :this(fileWrapper, generalSettings, new DataContractSerializerUtility<AgentListenerSettings>())
        {
        }

        public AgentListenerSettingsManager(IFile fileWrapper, IGeneralSettings generalSettings, ISerializer<AgentListenerSettings> serializer)
        {
            this.fileWrapper = fileWrapper;
            agentListenerSettingsSerializer = serializer;

            var applicationPath = generalSettings.GetApplicationInfo().ApplicationPath;
            // Must be assigned before the SaveSettings call below, which serializes to this path.
            agentListenerSettingsFilePath = Path.Combine(applicationPath, "Data", "AgentListenerSettings.xml");

            if (!fileWrapper.Exists(agentListenerSettingsFilePath))
            {
                // Defaults when no file exists: listen on every interface (IPAddress.Any), 1048576
                // = 1024 × 1024 bytes per message, port 5995.
                agentListenerSettings = new AgentListenerSettings()
                {
                    AgentLogsFolder = Path.Combine(applicationPath, "AgentLogs"),
                    IPAddress = IPAddress.Any.ToString(),
                    MaxClientConnections = 1000,
                    MaxMessageLength = 1048576,//1 MB
                    BufferSize = 1000,
                    Port = 5995
                };

                SaveSettings(agentListenerSettings);
                // Returning here skips the placeholder substitution, because the default logs
                // folder is already built from the real application path.
                return;
            }

            // Load from xml file
            agentListenerSettings = agentListenerSettingsSerializer.Deserialize(agentListenerSettingsFilePath);

            // Update agent logs folder path
            if (!String.IsNullOrWhiteSpace(agentListenerSettings.AgentLogsFolder))
            {
                // Trimming the trailing backslash avoids a doubled separator, e.g. applicationPath
                // "C:\App\" turns "?INSTALL_FOLDER?\AgentLogs" into "C:\App\AgentLogs". Only the
                // in-memory copy changes; the file keeps the placeholder until the next save.
                agentListenerSettings.AgentLogsFolder =
                    agentListenerSettings.AgentLogsFolder.Replace("?INSTALL_FOLDER?", applicationPath.TrimEnd('\\'));
            }
        }

        private void SaveSettings(AgentListenerSettings agentListenerSettings)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Saving AgentListenerSettings: {0}", agentListenerSettings);
            agentListenerSettingsSerializer.Serialize(agentListenerSettings, agentListenerSettingsFilePath);
        }

        #region IAgentListenerSettingsManager members

        public AgentListenerSettings GetSettings()
        {
            lock (agentListenerSettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting AgentListenerSettings: {0}", agentListenerSettings);
                // Returns the shared object itself, not a copy, so changes a caller makes to it
                // are not written to disk until UpdateSettings is called.
                return agentListenerSettings;
            }
        }

        public void UpdateSettings(AgentListenerSettings settings)
        {
            lock (agentListenerSettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting AgentListenerSettings: {0}", settings);

                // Replacing and saving inside one lock keeps two concurrent updates from
                // interleaving their file writes.
                agentListenerSettings = settings;
                SaveSettings(agentListenerSettings);
            }
        }

        #endregion
    }
}
