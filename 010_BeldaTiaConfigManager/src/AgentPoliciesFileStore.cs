/*
 * Saves agent policies through an AgentPoliciesSerializer, then raises a version counter kept in
 * the miscellaneous settings under the application path, then tells the policy settings that the
 * remote rules changed. GetRawData reads that same counter together with the raw bytes of
 * Data\RemoteFilteringPolicies.xml under the application path. The class is exported as one shared
 * part, and the counter is read again from settings each time rather than cached in a field.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ConfigManager.Interfaces;
using BeldaTia.ConfigManager.Utilities;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(AgentPoliciesStore))]
    internal class AgentPoliciesFileStore : AgentPoliciesStore
    {
        private IAgentPoliciesSerializer serializer;
        private IPolicySettings policySettings;

        [ImportingConstructor]
        public AgentPoliciesFileStore(IPolicySettings policySettings)
        {
            serializer = new AgentPoliciesSerializer();
            this.policySettings = policySettings;
        }

        /// <summary>
        /// Passes a null policySettings, so NotifyRulesChanged does nothing for instances built
        /// this way.
        /// </summary>
        public AgentPoliciesFileStore()
            : this(null)
        {
        }

        public void Store(AgentPolicies policies)
        {
            // Serializing comes first, so if it throws, the version is not raised and no change
            // notice is sent.
            serializer.SerializeAgentPolicies(policies);
            IncrementRemoteFilteringPolicyVersion();
            NotifyRulesChanged();
        }

        public RemoteFilteringPolicyVersionAndData GetRawData()
        {
            var generalSettings = new GeneralSettings();
            string appPath = generalSettings.GetApplicationPath();
            var miscellaneousSettings = new MiscellaneousSettings(appPath);
            // The version and the file bytes are read separately, so the pair is not read
            // atomically with a concurrent Store.
            var result = new RemoteFilteringPolicyVersionAndData()
            {
                Version = miscellaneousSettings.GetRemoteFilteringFileVersion(),
                FileContent = System.IO.File.ReadAllBytes(System.IO.Path.Combine(appPath, "Data\\RemoteFilteringPolicies.xml"))
            };
            return result;
        }

        private void NotifyRulesChanged()
        {
            if (policySettings != null)
            {
                // This is reached only when policySettings was supplied.
                this.policySettings.OnRemoteRulesChanged();
            }
        }

        private void IncrementRemoteFilteringPolicyVersion()
        {
            var generalSettings = new GeneralSettings();
            string appPath = generalSettings.GetApplicationPath();
            var miscellaneousSettings = new MiscellaneousSettings(appPath);
            long version = miscellaneousSettings.GetRemoteFilteringFileVersion();
            // For example, a stored version of 41 is written back as 42.
            ++version;
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "incrementing remote filtering policy version to: {0}", version);
            miscellaneousSettings.SetRemoteFilteringFileVersion(version);
        }
    }
}
