/*
 * Tracks the current license and the engine on/off state derived from it, and notifies subscribers
 * when either changes. A key change or a newly connected filter sends the stored key to a
 * communicator. The returned LicensingInformation is kept, the engine state is rebuilt from it,
 * and LicensingChange is raised on a thread-pool thread. ToggleEnginesState can force every engine
 * off in the published information while reportedEnginesState keeps the licensed values, so
 * switching back on restores them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core.Licensing
{
    [Export(typeof(LicensingController))]
    [Export(typeof(IFilterPlanner))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicensingServiceHandler : LicensingController, IFilterPlanner
    {
        /// <summary>
        /// While this is false, the published EnginesState is the all-off default, whatever the
        /// license says.
        /// </summary>
        private volatile bool areEnginesEnabled = true;
        private IFilterConfigurationCommunicatorFactory configurationsChannelFactory;
        private volatile LicensingInformation licensingInformation;
        /// <summary>
        /// Holds the engine state as licensed, kept apart from the published copy so that disabling
        /// and then re-enabling can restore it.
        /// </summary>
        private volatile Dictionary<EngineType, bool> reportedEnginesState;
        private IGeneralSettings settings;

        [ImportingConstructor]
        public LicensingServiceHandler(IGeneralSettings settings, 
            IFilterConfigurationCommunicatorFactory configurationsChannelFactory)
        {
            this.settings = settings;
            this.configurationsChannelFactory = configurationsChannelFactory;
            InitializeLicenseInformation();
        }

        public event EventHandler<LicensingChangeArgs> LicensingChange;

        public LicensingInformation LincensingInformation => licensingInformation;

        public string Id => "licensingPlanner";

        public uint Order => 0;

        public void HandleLicenseKeyChange()
        {
            OnLicenseChange(configurationsChannelFactory.GetCommunicator());
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            OnLicenseChange(communicator);
        }

        /// <summary>
        /// Does nothing when the state is unchanged, so repeated calls neither log nor raise an
        /// event. Otherwise it rebuilds the published state and raises an event with the key
        /// currently in settings, without contacting any communicator.
        /// </summary>
        public void ToggleEnginesState(bool enable)
        {
            if (enable == areEnginesEnabled)
            {
                return;
            }

            LogStackTraceIfDisabledTriggered(enable);

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "licensing: toggling engine state to: {0}", enable);

            areEnginesEnabled = enable;
            UpdateLicenseInformationEnginesState();
            TriggerLicensingChangeEvent(settings.GetLicenseKey());
        }

        private static void LogStackTraceIfDisabledTriggered(bool enable)
        {
            if (!enable)
            {
                // Records the call stack with file information, so the log shows which code path
                // disabled the engines.
                var stackTrace = new System.Diagnostics.StackTrace(fNeedFileInfo: true);

                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "stack trace when disabling engines: {0}", stackTrace);
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on each call, so callers may keep or change it; every listed
        /// engine is off except Filter.
        /// </summary>
        private static Dictionary<EngineType, bool> CreateDisabledEnginesState()
        {
            return new Dictionary<EngineType, bool>
            {
                {EngineType.GSafe, false},
                {EngineType.Kaspersky, false},
                {EngineType.Sophos, false},
                {EngineType.WebGrade, false},
                {EngineType.ZeroDayApi, false},
                {EngineType.Filter, true}
            };
        }

        private void CopyLicensingEnginesStateToReported()
        {
            // Copies the license dictionary instead of sharing it. When Limitations or
            // EnginesState is missing, the all-off default set just before is kept.
            if (licensingInformation.Limitations != null
                && licensingInformation.Limitations.EnginesState != null)
            {
                reportedEnginesState
                    = new Dictionary<EngineType, bool>(
                        licensingInformation.Limitations.EnginesState);
            }
        }

        private void InitializeEnginesState()
        {
            reportedEnginesState = CreateDisabledEnginesState();
        }

        private void InitializeLicenseInformation()
        {
            InitializeEnginesState();

            // At start the status is Invalid, and Limitations.EnginesState is the same object as
            // reportedEnginesState; the first UpdateEnginesState replaces both.
            licensingInformation = new LicensingInformation
            {
                Status = LicensingStatus.Invalid,
                Limitations = new LicensingLimitations
                {
                    UsersCount = 0,
                    IsUnlimited = false,
                    EnginesState = reportedEnginesState
                }
            };
        }

        private void OnLicenseChange(IFilterConfigurationCommunicator communicator)
        {
            var key = settings.GetLicenseKey();

            // The new information replaces the stored one before UpdateEnginesState runs, so the
            // engine state is rebuilt from this license.
            licensingInformation =
                communicator.SetLicense(settings.GetApplicationInfo().VersionType, key);

            LogLicensingInformation(licensingInformation);

            UpdateEnginesState();
            TriggerLicensingChangeEvent(key);
        }

        /// <summary>
        /// info must not be null because its fields are read directly; Maintenance and
        /// EvaluationStatus are optional and are logged only when present.
        /// </summary>
        private void LogLicensingInformation(LicensingInformation info)
        {
            const System.Diagnostics.TraceEventType VerboseTraceEventType =
                System.Diagnostics.TraceEventType.Verbose;

            Log.Trace.TraceEvent(VerboseTraceEventType,0, "logging received licensing information");
            Log.Trace.TraceEvent(VerboseTraceEventType, 0, "is in grace period: {0}, purchasedate {1}, status: {2}",
                 info.IsInGracePeriod, info.PurchaseDate, info.Status);

            if (info.Maintenance != null)
            {
                Log.Trace.TraceEvent(VerboseTraceEventType, 0, "Licensing maintenance data, expiration date: {0}, has maintenance: {1}, is expired: {2}",
                   info.Maintenance.ExpirationDate, info.Maintenance.HasMaintenance, info.Maintenance.IsExpired);
            }

            if (info.EvaluationStatus != null)
            {
                Log.Trace.TraceEvent(VerboseTraceEventType, 0, "Evaluation data: eval days passed {0}, is expired: {1}, total evaluation days: {2}",
                   info.EvaluationStatus.EvaluationDaysPassed, info.EvaluationStatus.IsExpired, info.EvaluationStatus.TotalEvaluationDays);
            }
        }

        private void TriggerEventAsync(object stateObj)
        {
            var args = (LicensingChangeArgs) stateObj;

            if (LicensingChange != null)
            {
                LicensingChange(this, args);
            }
        }

        private void TriggerLicensingChangeEvent(string key)
        {
            // The args hold the information object by reference, so a later toggle that replaces
            // its Limitations.EnginesState is visible to handlers.
            var args = new LicensingChangeArgs
            {
                Information = licensingInformation,
                NewKey = key
            };

            // Returns at once; handlers run later on a pool thread, so events from calls made
            // close together may reach them in any order.
            ThreadPool.QueueUserWorkItem(
                TriggerEventAsync, args);
        }

        /// <summary>
        /// For example, a license marking engine A true is copied into reportedEnginesState, and
        /// the published state shows A true. After ToggleEnginesState(false) it shows A false, and
        /// re-enabling copies A true back.
        /// </summary>
        private void UpdateEnginesState()
        {
            InitializeEnginesState();

            CopyLicensingEnginesStateToReported();
            UpdateLicenseInformationEnginesState();
        }

        private void UpdateLicenseInformationEnginesState()
        {
            if (licensingInformation.Limitations != null)
            {
                if (areEnginesEnabled)
                {
                    // A new dictionary is assigned each time instead of editing the current one,
                    // so a dictionary already handed to handlers keeps its values.
                    licensingInformation.Limitations.EnginesState =
                        new Dictionary<EngineType, bool>(reportedEnginesState);
                }
                else
                {
                    licensingInformation.Limitations.EnginesState = CreateDisabledEnginesState();
                }
            }
        }
    }
}
