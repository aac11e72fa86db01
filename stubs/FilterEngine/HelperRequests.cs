// Stands in for the native web-filter engine's answers to its WMLH helper and to the web-browsing
// search: licence and engine states from the engine's state, categories from its table, the
// traffic figures of the requests it handed out (counters, detected users, past connections) and
// the browsing quotas they use.
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Contracts;

namespace FilterEngine
{
    class HelperRequests
    {
        /// <summary>
        /// The states GetState is asked for.
        /// </summary>
        private enum StateRequest
        {
            WebFiltering = 1,
            WebSecurityEdition = 2,
            GeneralLicensing = 3,
            EvaluationDaysRemaining = 4,
            EvaluationDaysPassed = 5,
            IsNFRKey = 6,
            EnginesState = 8,
            GracePeriod = 9
        }

        /// <summary>
        /// The licence lines GetStatus is asked for; its other numbers (6 to 17) are request
        /// counters (FilterStatisticsType).
        /// </summary>
        private enum LicenseLine
        {
            LicenseStatus = 1,
            MaintenanceAgreement = 2,
            LicensedUsers = 3,
            DetectedUsers = 4
        }

        private readonly Engine engine;

        public HelperRequests(Engine engine)
        {
            this.engine = engine;
        }

        public string Answer(string call, string[] arguments, BinaryWriter answer)
        {
            switch (call)
            {
                case "GetState":
                    return State((StateRequest)Number(arguments[0])).ToString(CultureInfo.InvariantCulture);
                case "GetStatus":
                    return Status(Number(arguments[0]));
                case "GetVirusStatus":
                    return EngineStatusText(Number(arguments[0]));
                case "GetAVState":
                    return IsEngineOn(Number(arguments[0])) ? "1" : "0";
                case "GetVirusUpdateStatus":
                    DateTime? requested = engine.UpdateRequested(Number(arguments[0]));
                    return requested.HasValue ? String.Format("Update requested at {0:yyyy-MM-dd HH:mm}.", requested.Value) : "No update requested.";
                case "StartAction":
                    engine.RequestUpdate(Number(arguments[0]));
                    return ((int)HelperStatus.OK).ToString(CultureInfo.InvariantCulture);
                case "GetCategory":
                    CategoryData category = engine.Categorize(arguments[0]);
                    return String.Join(",", category.Names) + ",<r>" + category.ReputationIndex + "<r>";
                case "GetCheckNumber":
                    return engine.PastConnections().Count.ToString(CultureInfo.InvariantCulture);
                case "GetLiveConnection":
                    // every request ended when it was handed out: no connection is live
                    PastConnection(Number(arguments[0]));
                    return "";
                case "GetPastConnection":
                    return PastConnection(Number(arguments[0]));
                case "KillLiveConnection":
                    return "no connection " + arguments[1];
                case "ConfigChanged":
                    engine.Record("ConfigChanged", "command={0}", arguments[0]);
                    // the general configuration (no command) holds the licence key
                    if (arguments[0].Length == 0)
                        engine.ReloadLicenseKey();
                    return ((int)HelperStatus.OK).ToString(CultureInfo.InvariantCulture);
                case "GetMaintenanceStartDate":
                    return engine.FirstStart.ToLocalTime().ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentException("unknown helper call " + call);
            }
        }

        public string AnswerWebBrowsing(string call, string[] arguments, BinaryWriter answer)
        {
            switch (call)
            {
                case "CheckWBPoliciesStatus":
                    return "OK";
                case "FindWBPolicy":
                    var quotas = engine.BrowsingQuotas(arguments[0], arguments[1]);
                    answer.Write(quotas.Count);
                    foreach (BrowsingQuota quota in quotas)
                    {
                        answer.Write("OK");
                        answer.Write(quota.Threshold);
                        answer.Write(quota.Count);
                        answer.Write(quota.Policy);
                        answer.Write(quota.User);
                    }
                    return "OK";
                case "ResetWBPolicyTreshold":
                    engine.ResetBrowsingQuota(arguments[0], arguments[1]);
                    engine.Record("ResetWBPolicyTreshold", "policy={0} user={1}", arguments[0], arguments[1]);
                    return "OK";
                default:
                    throw new ArgumentException("unknown web-browsing call " + call);
            }
        }

        private int State(StateRequest request)
        {
            switch (request)
            {
                case StateRequest.WebFiltering:
                case StateRequest.WebSecurityEdition:
                    return (int)(engine.IsLicensed ? StateValues.Active : StateValues.Inactive);
                case StateRequest.GeneralLicensing:
                    return (int)(engine.HasLicenseKey ? GeneralLicensingState.Invalid
                               : engine.IsEvaluationExpired ? GeneralLicensingState.EvaluationExpired
                               : GeneralLicensingState.Evaluation);
                case StateRequest.EvaluationDaysRemaining:
                    return Math.Max(0, Engine.EvaluationDays - engine.EvaluationDaysPassed);
                case StateRequest.EvaluationDaysPassed:
                    return engine.EvaluationDaysPassed;
                case StateRequest.IsNFRKey:
                case StateRequest.GracePeriod:
                case StateRequest.EnginesState:
                    // No key is ever valid, and no engine is downloaded by the filter itself.
                    return 0;
                default:
                    throw new ArgumentException("unknown state " + (int)request);
            }
        }

        private string Status(int type)
        {
            if (type >= 6 && type <= 17)
            {
                return RequestCounter(type).ToString(CultureInfo.InvariantCulture);
            }
            switch ((LicenseLine)type)
            {
                case LicenseLine.LicenseStatus:
                    return engine.HasLicenseKey ? "Invalid license key."
                         : engine.IsEvaluationExpired ? "Evaluation expired."
                         : String.Format("Evaluation, {0} of {1} days left.", Engine.EvaluationDays - engine.EvaluationDaysPassed, Engine.EvaluationDays);
                case LicenseLine.MaintenanceAgreement:
                    return "No maintenance agreement.";
                case LicenseLine.LicensedUsers:
                    return engine.IsLicensed ? "Unlimited" : "0";
                case LicenseLine.DetectedUsers:
                    return engine.DetectedUsers.ToString(CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentException("unknown status " + type);
            }
        }

        /// <summary>
        /// The counters of the requests handed out: 6 all, 7 antivirus scans (the requests that
        /// name a virus, the only scans the requests tell of), 8 blocked by web filtering policies,
        /// 10 blocked by antivirus scanning, 15 all blocked. The requests tell of no quarantine
        /// (9, 11, 13, 16) and of no download control (12), anti-phishing (14) or TT (17) block.
        /// </summary>
        private int RequestCounter(int type)
        {
            switch (type)
            {
                case 6: return engine.RequestsCount;
                case 7: case 10: return engine.VirusesCount;
                case 8: return engine.BlockedCount - engine.VirusesCount;
                case 15: return engine.BlockedCount;
                default: return 0;
            }
        }

        /// <summary>
        /// A past connection as the helper gives it: an XML record of the request (user, computer,
        /// URL, category and reputation, bytes received and sent, status, end time, id).
        /// </summary>
        private string PastConnection(int index)
        {
            var connections = engine.PastConnections();
            if (index < 0 || index >= connections.Count)
                throw new ArgumentException("no connection " + index);
            HandedOutRequest request = connections[index];
            return new XElement("connection",
                new XElement("tuser", request.User),
                new XElement("tcomp", request.ComputerIP),
                new XElement("turl", request.Url),
                new XElement("tcat", String.Join(",", request.Category.Names)),
                new XElement("trepindex", request.Category.ReputationIndex),
                new XElement("trcv", request.BytesIn.Length > 0 ? request.BytesIn : "0"),
                new XElement("tsnd", request.BytesOut.Length > 0 ? request.BytesOut : "0"),
                new XElement("tstat", request.Policy.Length > 0 ? "Blocked by " + request.Policy : "Allowed"),
                new XElement("tend", request.End.ToString("s", CultureInfo.InvariantCulture)),
                new XElement("tkid", request.Id)).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The engine status lines: 1 and 2 the antivirus engines, 9 and 11 AntiPhishing and
        /// GaldeRel, 5 to 8, 10, 12, 14 and 16 licence states; the rest are engines it lacks.
        /// </summary>
        private string EngineStatusText(int type)
        {
            switch (type)
            {
                case 1: return AVText(AVEngineType.BitDefender);
                case 2: return AVText(AVEngineType.Kaspersky);
                case 9: return engine.IsScanningEngineOn(ScanningEngineType.Antiphishing) ? "Running." : "Not running.";
                case 11: return engine.IsScanningEngineOn(ScanningEngineType.GaldeRel) ? "Running." : "Not running.";
                case 5: case 6: case 7: case 8: case 10: case 12: case 14: case 16:
                    return engine.IsLicensed ? "Evaluation." : "Not licensed.";
                default:
                    return "Not installed.";
            }
        }

        private string AVText(AVEngineType av)
        {
            string channel = engine.AVChannel(av);
            return channel != null ? "Running on channel " + channel + "." : "Not running.";
        }

        /// <summary>
        /// Engine numbers as the core service counts them: 1 BitDefender, 2 Kaspersky,
        /// 5 AntiPhishing, 6 GaldeRel.
        /// </summary>
        private bool IsEngineOn(int engineType)
        {
            switch (engineType)
            {
                case 1: return engine.AVChannel(AVEngineType.BitDefender) != null;
                case 2: return engine.AVChannel(AVEngineType.Kaspersky) != null;
                case 5: return engine.IsScanningEngineOn(ScanningEngineType.Antiphishing);
                case 6: return engine.IsScanningEngineOn(ScanningEngineType.GaldeRel);
                default: return false;
            }
        }

        private static int Number(string text)
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
