/*
 * Implements IFilterComm and IAppControlComm with fixed answers and without contacting any filter,
 * and is exported through MEF under both interfaces. Queries return empty lists, null, false or
 * constants, while reload, update and reset calls do nothing. Only GetEngineStatusString traces
 * its work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterComm))]
    [Export(typeof(IAppControlComm))]
    public class StubFilterComm : IFilterComm, IAppControlComm
    {
        public IEnumerable<ConnectionData> GetConnections(TimeSpan interval)
        {
            return new List<ConnectionData>();
        }

        public bool KillActiveConnection(uint killPass, uint killID)
        {
            // No connection is killed, whatever the ids.
            return false;
        }

        public uint GetFilterStatistics(FilterStatisticsType type)
        {
            // Every statistics type reports 99.
            return 99;
        }

        public void ReloadPoliciesConfiguration()
        {
        }

        public void ReloadGeneralConfiguration()
        {
        }

        public LicensingInformation GetLicensingInformation()
        {
            // Callers receive null rather than an empty licensing object.
            return null;
        }

        public string GetLicensingStatusString(LicensingStatusType type)
        {
            // Evaluation days report "0", support days "3000", status "Licensed.", and any other
            // type "Unavailable", without the exclamation mark used in the engine status strings.
            switch (type)
            {
                case LicensingStatusType.evaluationPeriodDaysCount:
                    {
                        return "0";
                    }
 
                case LicensingStatusType.supportValidityPeriodDaysCount:
                    {
                        return "3000";
                    }

                case LicensingStatusType.status:
                    {
                        return "Licensed.";
                    }
                default:
                    {
                        return "Unavailable";
                    }
            }
        }

        public CategoryData GetCategory(string url)
        {
            // Every URL gets the same single category name and reputation index 61.
            return new CategoryData { Names = new List<string> { "n/a" }, ReputationIndex = 61 };
        }

        public string GetEngineStatusString(EngineStatusType type)
        {
            string engineStatus = "";
            // The activity scope wraps the lookup and is disposed even when the catch below
            // rethrows.
            using (new ActivityTracerScope(Log.Trace, String.Format("Getting engine status string for type: {0}", type)))
            {
                try
                {
                    // The eight listed engine types report "Licensed."; every other type reports
                    // "Unavailable!".
                    switch (type)
                    {
                        case EngineStatusType.category:
                        case EngineStatusType.fuzzyLogic:
                        case EngineStatusType.pattern:
                        case EngineStatusType.signatureBasedThreat:
                        case EngineStatusType.signatures:
                        case EngineStatusType.spyware:
                        case EngineStatusType.threat:
                        case EngineStatusType.virus:
                            {
                                engineStatus = "Licensed.";
                                break;
                            }

                        default:
                            {
                                engineStatus = "Unavailable!";
                                break;
                            }
                    }
                }
                catch (ApplicationException exc)
                {
                    // An ApplicationException is traced as a warning and then rethrown unchanged.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetEngineStatusString thrown an exception: {0}", exc);
                    throw;
                }
            }

            return engineStatus;
        }

        public EngineStatus GetEngineStatus(EngineType type)
        {
            // Reports updated for every engine type, while GetEngineUpdateStatus below reports
            // "Unavailable!".
            return EngineStatus.updated;
        }

        public string GetEngineUpdateStatus(EngineType type)
        {
            return "Unavailable!";
        }

        public void StartUpdateForEngine(EngineType type)
        {
        }

        public IEnumerable<WebBrowsingTresholdData> GetWebBrowsingPoliciesTresholdData(string policyName, string username)
        {
            // Returns a new empty list on each call.
            return new List<WebBrowsingTresholdData>();
        }

        public void ResetWebBrowsingPoliciesTresholdData(string policyName, string username)
        {

        }

        public void ReloadApplicationControlPolicies(ApplicationPoliciesList policiesList)
        {

        }
    }
}
