/*
 * Keeps both instances of each engine's extension, fetched from the provider as first/second or
 * latest/oldest, in line with licensing, enable/disable requests and filter restarts. Three
 * process engine types and two filter engine types are handled. A licence change marks both
 * instances of each type as licensed or not, then pushes freshly generated licensing data to them.
 * On a filter restart, started process extensions are told their state, then each filter type is
 * switched to its latest instance and its oldest is stopped. Waits happen only for extensions in
 * the Starting state and are bounded by a settings timeout.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Log = BeldaTia.ExtensionsController.Log;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using BeldaTia.Common.Interfaces;
using BeldaTia.ExtensionsController.Engines;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController
{
    [Export(typeof(ExtensionsEngineStateNotifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExtensionsStateNotifier : ExtensionsEngineStateNotifier
    {
        /// <summary>
        /// Contains extensions that notify running engines. I.e.: Process extensions
        /// </summary>
        private List<Extension> processExtensions;

        /// <summary>
        /// Extensions that are used by filter
        /// </summary>
        private static readonly IEnumerable<EngineType> notifiableExtensions =
            new List<EngineType>
            {
                EngineType.WebGrade,
                EngineType.BitDefender,
                EngineType.Kaspersky
            };

        /// <summary>
        /// On a filter restart, these types are switched to their latest instance rather than
        /// notified.
        /// </summary>
        private static readonly IEnumerable<EngineType> notifiableFilterExtensions =
            new List<EngineType>
            {
                EngineType.GaldeRel,
                EngineType.AntiPhishing
            };

        private ExtensionProvider provider;
        private IGeneralSettings generalSettings;
        private LicensingController licensing;

        [ImportingConstructor]
        public ExtensionsStateNotifier(
            ExtensionProvider extensionProvider,
            LicensingController licensingEventSource, 
            IGeneralSettings generalSettings)
        {
            this.provider = extensionProvider;
            this.licensing = licensingEventSource;
            this.licensing.LicensingChange += this.LicenseChanged;
            this.generalSettings = generalSettings;

            this.InitializeProcessExtensions(extensionProvider);
        }

        /// <summary>
        /// Adds both instances of each process engine type, giving six entries for the three types.
        /// </summary>
        private void InitializeProcessExtensions(ExtensionProvider provider)
        {
            this.processExtensions = new List<Extension>();

            foreach (EngineType type in notifiableExtensions)
            {
                this.processExtensions.Add(provider.GetFirstInstanceExtension(type));
                this.processExtensions.Add(provider.GetSecondInstanceExtension(type));
            }
        }

        /// <summary>
        /// Enables both versions but starts only the newer one, and only if it is Stopped; the
        /// older one keeps whatever state it has.
        /// </summary>
        public void EnableExtension(Common.Data.EngineType engineType)
        {
            Extension newerVersion = this.provider.GetLatestExtension(engineType);
            Extension olderVersion = this.provider.GetOldestExtension(engineType);

            newerVersion.Enable();
            olderVersion.Enable();

            if (newerVersion.GetState() == ExtensionState.Stopped)
            {
                newerVersion.Start();
            }
        }

        /// <summary>
        /// Mirrors EnableExtension: both versions are disabled, and only the newer one is stopped,
        /// and only if it is Started.
        /// </summary>
        public void DisableExtension(Common.Data.EngineType engineType)
        {
            Extension newerVersion = this.provider.GetLatestExtension(engineType);
            Extension olderVersion = this.provider.GetOldestExtension(engineType);

            newerVersion.Disable();
            olderVersion.Disable();
                
            if (newerVersion.GetState() == ExtensionState.Started)
            {
                newerVersion.Stop();
            }
        }

        /// <summary>
        /// Process extensions are fully handled before filter extensions. Each of the five types
        /// can block once for the settings timeout, so one call may wait up to five timeouts in
        /// sequence.
        /// </summary>
        public void TriggerOnFilterRestart()
        {
            NotifyProcessExtensions();
            NotifyFilterExtensions();
        }

        public void LicenseChanged(object sender, Common.Interfaces.LicensingChangeArgs args)
        {
            // Licence flags are set before application info is pushed to the extensions.
            SetExtensionsLicensedState(args);
            SetApplicationInfoForAllEngines(args.Information);
        }

        /// <summary>
        /// Returns at once unless the latest extension is Starting. It does not report whether
        /// Started was reached.
        /// </summary>
        public void WaitForExtensionStart(EngineType engineType)
        {
            Extension extension = this.provider.GetLatestExtension(engineType);
            WaitForStartedExtension(extension, ExtensionState.Started);
        }

        #region Private

        private void SetExtensionsLicensedState(LicensingChangeArgs args)
        {
            List<EngineType> licensedEngines = 
                args.GetValidControllableEngines();

            // Example: licensed {WebGrade, GaldeRel, Other} gives not licensed {BitDefender,
            // Kaspersky, AntiPhishing}. The loop below then marks WebGrade and GaldeRel licensed
            // and skips Other.
            var notLicensedEngines =
                notifiableExtensions.Where(
                    type => !licensedEngines.Contains(type)).ToList();

            notLicensedEngines.AddRange(
                notifiableFilterExtensions.Where(type => !licensedEngines.Contains(type)));


            // Licensed types are set first; a type in both lists therefore ends up unlicensed. Only
            // the types held here are set, as the licence also names engines no factory provides.
            foreach (EngineType type in licensedEngines.Where(type => notifiableExtensions.Concat(notifiableFilterExtensions).Contains(type)))
            {
                SetLicenseState(type, true);
            }

            foreach (EngineType type in notLicensedEngines)
            {
                SetLicenseState(type, false);
            }
        }

        /// <summary>
        /// Both instances of the type get the same licence flag.
        /// </summary>
        private void SetLicenseState(EngineType engineType, bool isLicensed)
        {
            Extension extension = provider.GetFirstInstanceExtension(engineType);
            Extension extension2 = provider.GetSecondInstanceExtension(engineType);

            extension.IsLicensed = isLicensed;
            extension2.IsLicensed = isLicensed;
        }

        private void SetApplicationInfoForAllEngines(LicensingInformation licensingInformation)
        {
            foreach (var type in notifiableExtensions.Concat(notifiableFilterExtensions))
            {
                // Application info is read again for each type. GenerateExtensionLicensing is
                // called once per instance, so each extension gets its own generated value.
                var appInfo = generalSettings.GetApplicationInfo();
                SetApplicationInfo(type, appInfo, licensingInformation);                
            }            
        }

        private void SetApplicationInfo(EngineType engineType, ApplicationInfo appInfo, LicensingInformation licensingInformation)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "setting application info for engine: {0}", engineType);
            Extension extension = this.provider.GetFirstInstanceExtension(engineType);
            Extension extension2 = this.provider.GetSecondInstanceExtension(engineType);

            extension.SetApplicationInfo(
                ExtensionLicensingGenerator.GenerateExtensionLicensing(appInfo, licensingInformation));

            extension2.SetApplicationInfo(
                ExtensionLicensingGenerator.GenerateExtensionLicensing(appInfo, licensingInformation));
        }

        private bool IsEngineEnabled(EngineType engineType)
        {
            return this.provider.GetLatestExtension(engineType).IsEnabled();
        }

        private void NotifyFilterExtensions()
        {
            foreach (var type in notifiableFilterExtensions)
            {
                Extension latest = this.provider.GetLatestExtension(type);
                
                WaitForFilterExtensionToFail(latest);
                // If the latest instance is still Starting after the wait, the switch is skipped
                // for that type. In any other state, the latest is started and the oldest is
                // stopped.
                if (latest.GetState() != ExtensionState.Starting) { SwitchFilterExtensions(type, latest); }
            }
        }

        private void SwitchFilterExtensions(EngineType type, Extension extension)
        {
            // The latest instance is started before the oldest is looked at, and the oldest is
            // stopped only when it reports Started.
            extension.Start();

            Extension older = this.provider.GetOldestExtension(type);
            if (older.GetState() == ExtensionState.Started)
            {
                older.Stop();
            }
        }

        private void WaitForFilterExtensionToFail(Extension extension)
        {
            // Uses the shared wait with Stopped as the expected state, so a filter extension still
            // Starting gets the timeout to reach Stopped.
            WaitForStartedExtension(extension, ExtensionState.Stopped);
        }

        private void NotifyProcessExtensions()
        {
            foreach (EngineType type in notifiableExtensions)
            {
                Extension latestExtension = this.provider.GetLatestExtension(type);
                WaitForStartedExtension(latestExtension, ExtensionState.Started);
                // Only extensions that are Started after the wait are notified. One that timed out
                // while Starting, or is in another state, is skipped with no log entry.
                if (latestExtension.GetState() == ExtensionState.Started)
                {
                    latestExtension.NotifyExtensionState();
                }
            }
        }

        /// <summary>
        /// Waits only when the extension is Starting; any other state returns at once. The settings
        /// TimeSpan is passed as whole milliseconds, so 30 seconds becomes 30000.
        /// </summary>
        private static void WaitForStartedExtension(Extension extension, ExtensionState expected)
        {
            if (extension.GetState() == ExtensionState.Starting)
            {
                extension.WaitForState(expected, (int) Settings.Default.ProcessExtensionUpdateWaitTimeout.TotalMilliseconds);
            }
        }

        #endregion Private
    }
}
