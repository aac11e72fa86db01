/*
 * Checks which configured action alerts have crossed their threshold for one user, or for all
 * users together, within one statistics interval, then sends and records those alerts. The
 * constructor fills the imported settings, alerter, network, data layer and anonymizer from the
 * catalog. CheckTreshold filters the alerts by enabled flag, interval type, monitoring scope and
 * exclusions. It passes each alert to a type-specific check that sums counts or bandwidth from the
 * category, content type or interval statistics, and calls SendAlerts when the check passes. Each
 * alert sent adds a ";user_id;" marker to the statistic data's AlertsSent string, and the filter
 * skips any alert whose marker is already there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Text;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Alerter
{
    public class AlertingServiceSettingsManager
    {
        [Import]
        public IActionAlertsSettings ActionAlertsSettings { get; set; }

        [Import]
        public IAlerter Alerter { get; set; }

        [Import]
        public INetwork Network { get; set; }

        [Import]
        public IDataLayer DataLayer { get; set; }

        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }

        /// <summary>
        /// The imported properties are empty until ComposeParts runs, and every check or send
        /// depends on them. If composition fails, the exception is logged and rethrown, so the
        /// constructor never returns an instance.
        /// </summary>
        public AlertingServiceSettingsManager()
        {
            try
            {
                // compose catalog to get all configured instances from imports 
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception exception)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AlertingServiceSettingsManager exception: {0}", exception);

                throw;
            }
        }

        /// <summary>
        /// Each read calls GetActionAlertsSettings again. CheckTreshold reads it once per call,
        /// through its deferred query.
        /// </summary>
        private IEnumerable<ActionAlertSettings> Settings
        {
            get { return this.ActionAlertsSettings.GetActionAlertsSettings(); }
        }

        /// <summary>
        /// The username "&lt;AllUsers&gt;" selects all-users alerts. Any other name selects
        /// specified-user alerts for that account. statisticData is passed by ref so that markers
        /// added to AlertsSent reach the caller.
        /// </summary>
        public void CheckTreshold(string username, string computer,
            IDictionary<string, CategoryData> categoriesData,
            IDictionary<string, ContentTypeData> contentTypesData,
            ref AlertStatisticData statisticData)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking threshold");

            bool allUsers = string.Compare(username, "<AllUsers>", StringComparison.CurrentCulture) == 0;
            // A copy taken before the loop. The filter tests this copy, so markers added during
            // the loop do not change which alerts are checked in this call.
            string alertsSent = statisticData.AlertsSent;
            var type = statisticData.TimeInterval.Type;

            // && binds tighter than ||. The scope test is therefore either all-users with an
            // AllUsers alert, or a named user with a SpecifiedUser alert that has no matching
            // excluded account or computer. Example: user "bob" and alert Id 7 give the marker
            // ";bob_7;". If that marker is already in AlertsSent, matched case-insensitively, the
            // alert is dropped.
            var alerts = Settings.Where(item => item.Enabled &&
                item.TimeIntervalType == type &&

                (
                    allUsers && item.MonitoringType == AlertMonitoringType.AllUsers ||
                    !allUsers && item.MonitoringType == AlertMonitoringType.SpecifiedUser &&

                    !item.ExcludedUsers
                    .Where(user =>
                        user.EntityType == UserEntityType.Account && ValidateUser(user.Value, username) ||
                        user.EntityType == UserEntityType.Computer && string.Compare(user.Value, computer, true) == 0)
                    .Any()) &&

                alertsSent.IndexOf(string.Format(";{0}_{1};", username, item.Id), StringComparison.InvariantCultureIgnoreCase) == -1
            );

            // The query is deferred, so the settings are fetched and filtered as this loop starts.
            foreach (var alert in alerts)
            {
                var checkTreshold = false;

                // Defaults keep the trace line valid for checks that fill only a count or only a
                // bandwidth.
                long count = 0;
                var bandwidth = new BandwidthData();

                // An alert type not listed here leaves checkTreshold false, so no alert is sent
                // for it.
                switch (alert.AlertType)
                {
                    case ActionAlertType.BockedCategories:
                        checkTreshold = CheckBlockedCategoriesTreshold(username, statisticData.TimeInterval.Type, alert, categoriesData, out count);
                        break;
                    case ActionAlertType.AccessedCategories:
                        checkTreshold = CheckAccessedCategoriesTreshold(username, statisticData.TimeInterval.Type, alert, categoriesData, out count);
                        break;
                    case ActionAlertType.WarnedAndProceededAnyway:
                        checkTreshold = CheckWarnedAndProceededAnywayTreshold(username, statisticData.TimeInterval.Type, alert, categoriesData, out count);
                        break;
                    case ActionAlertType.Bandwidth:
                        checkTreshold = CheckBandwithAlertTreshold(statisticData, alert, out bandwidth);
                        break;
                    case ActionAlertType.BandwidthCategories:
                        checkTreshold = CheckBandwithCategoriesTreshold(username, statisticData.TimeInterval.Type, alert, categoriesData, out bandwidth);
                        break;
                    case ActionAlertType.BandwidthContentTypes:
                        checkTreshold = CheckBandwithContentTypesTreshold(username, statisticData.TimeInterval.Type, alert, contentTypesData, out bandwidth);
                        break;
                    case ActionAlertType.BlockedSecurityThreatsCount:
                        checkTreshold = CheckSecurityTreshold(statisticData, alert, out count);
                        break;
                }

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0,
                    "Time interval: {0} - {1}, Bandwidth: {2} - {3}, Count: {4}",
                    statisticData.TimeInterval.StartTime.ToShortTimeString(),
                    statisticData.TimeInterval.EndTime.ToShortTimeString(),
                    FormatingUtils.FormatBandwidthSize(bandwidth.BytesIn, true),
                    FormatingUtils.FormatBandwidthSize(bandwidth.BytesOut, true),
                    FormatingUtils.FormatNumber(count));

                // SendAlerts runs only when the threshold was reached. If it throws, the exception
                // leaves this method and no marker is added.
                if (checkTreshold && SendAlerts(username, alert, statisticData.TimeInterval, bandwidth, count))
                {
                    statisticData.AlertsSent += string.Format(";{0}_{1};", username, alert.Id);
                }
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Threshold checked");
        }

        /// <summary>
        /// Matches an excluded-user entry against the bare account name, and also against the full
        /// qualified form. Example: "DOMAIN\bob" gives username "bob" and upnUser "DOMAIN\bob", and
        /// "bob@corp" gives "bob" and "bob@corp". Either form matches case-insensitively.
        /// </summary>
        private bool ValidateUser(string excludedUser, string user)
        {
            var upnUser = string.Empty;
            var username = user;

            if (user.Contains(@"\"))
            {
                upnUser = user;
                username = user.Substring(username.IndexOf(@"\") + 1);
            }

            // When the name holds both "\" and "@", this step runs last, so the part before "@"
            // becomes the bare name.
            if (user.Contains("@"))
            {
                upnUser = user;
                username = user.Substring(0, user.IndexOf("@"));
            }

            // upnUser stays empty for a plain name, so only the bare-name comparison applies to
            // it.
            return (string.Compare(excludedUser, username, true) == 0 || !string.IsNullOrEmpty(upnUser) && string.Compare(excludedUser, upnUser, true) == 0);
        }

        /// <summary>
        /// Each flag set in SecurityAlertType adds its own counter to the total. Example: threat
        /// and virus flags with counts 3 and 2 give 5, which meets a BlockedCount of 5. With no
        /// flags set the total is 0, so the check passes only when BlockedCount is 0 or less.
        /// </summary>
        private bool CheckSecurityTreshold(AlertStatisticData statisticData, ActionAlertSettings alert, out long blockedCount)
        {
            blockedCount = 0;

            if ((alert.SecurityAlertType & SecurityAlertType.BlockThreatsGreaterThan) == SecurityAlertType.BlockThreatsGreaterThan)
            {
                blockedCount += statisticData.GaldeRelBlockCount;
            }

            if ((alert.SecurityAlertType & SecurityAlertType.BlockSecurityBreachesGreaterThan) == SecurityAlertType.BlockSecurityBreachesGreaterThan)
            {
                blockedCount += statisticData.AntiPhBlockCount;
            }

            if ((alert.SecurityAlertType & SecurityAlertType.BlockVirusesGreaterThan) == SecurityAlertType.BlockVirusesGreaterThan)
            {
                blockedCount += statisticData.AntivirusBlockCount;
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking security threshold blocked count: {0}, alert blocked count: {1}", blockedCount, alert.BlockedCount);

            return (blockedCount >= alert.BlockedCount);
        }

        /// <summary>
        /// Only content types that have an entry keyed by user, interval type and name contribute.
        /// With none, both sums are 0 and the bandwidth comparison decides.
        /// </summary>
        private bool CheckBandwithContentTypesTreshold(string username, TimeIntervalType type, ActionAlertSettings alert, IDictionary<string, ContentTypeData> contentTypesData, out BandwidthData bandwidth)
        {
            var bandwidthSums = alert.ContentTypes
                .Where(item => contentTypesData.ContainsKey(AlertingService.GetIdFromData(username, type, item.Name)))
                .Select(item => contentTypesData[AlertingService.GetIdFromData(username, type, item.Name)].Bandwidth);

            bandwidth.BytesIn = bandwidthSums.Sum(item => item.BytesIn);
            bandwidth.BytesOut = bandwidthSums.Sum(item => item.BytesOut);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking bandwidth content types threshold");

            return CompareBandwidth(bandwidth, alert.Bandwidth);
        }

        /// <summary>
        /// Same summing as for content types, but keyed by category name against the category
        /// statistics.
        /// </summary>
        private bool CheckBandwithCategoriesTreshold(string username, TimeIntervalType type, ActionAlertSettings alert, IDictionary<string, CategoryData> categoriesData, out BandwidthData bandwidth)
        {
            var bandwidthSums = alert.Categories
                .Where(item => categoriesData.ContainsKey(AlertingService.GetIdFromData(username, type, item)))
                .Select(item => categoriesData[AlertingService.GetIdFromData(username, type, item)].Bandwidth);

            bandwidth.BytesIn = bandwidthSums.Sum(item => item.BytesIn);
            bandwidth.BytesOut = bandwidthSums.Sum(item => item.BytesOut);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking bandwidth categories threshold");

            return CompareBandwidth(bandwidth, alert.Bandwidth);
        }

        /// <summary>
        /// Uses the interval's total bandwidth for the user, with no per-category filtering.
        /// </summary>
        private bool CheckBandwithAlertTreshold(AlertStatisticData statisticData, ActionAlertSettings alert, out BandwidthData bandwidth)
        {
            bandwidth = statisticData.Bandwidth;

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking bandwidth alert threshold");

            return CompareBandwidth(bandwidth, alert.Bandwidth);
        }

        /// <summary>
        /// Categories with no statistics entry for this user and interval add nothing. An empty
        /// total of 0 passes when the configured count is 0 or less.
        /// </summary>
        private bool CheckWarnedAndProceededAnywayTreshold(string username, TimeIntervalType type, ActionAlertSettings alert, IDictionary<string, CategoryData> categoriesData, out long sum)
        {
            sum = alert.Categories
                .Where(item => categoriesData.ContainsKey(AlertingService.GetIdFromData(username, type, item)))
                .Select(item => categoriesData[AlertingService.GetIdFromData(username, type, item)].WarnedAndProceededCount)
                .Sum(item => item);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking warned and proceeded threshold sum: {0}, alert configured: {1}", sum, alert.WarnedAndProceededAnywayCount);

            return (sum >= alert.WarnedAndProceededAnywayCount);
        }

        /// <summary>
        /// Sums blocked counts over the alert's categories and compares the total, inclusively,
        /// with alert.BlockedCount.
        /// </summary>
        private bool CheckBlockedCategoriesTreshold(string username, TimeIntervalType type, ActionAlertSettings alert, IDictionary<string, CategoryData> categoriesData, out long sum)
        {
            sum = alert.Categories
                .Where(item => categoriesData.ContainsKey(AlertingService.GetIdFromData(username, type, item)))
                .Select(item => categoriesData[AlertingService.GetIdFromData(username, type, item)].BlockedCount)
                .Sum(item => item);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking blocked categories threshold sum: {0}, alert configured: {1}", sum, alert.BlockedCount);

            return (sum >= alert.BlockedCount);
        }

        /// <summary>
        /// Sums accessed counts the same way. Reaching the configured value exactly is enough to
        /// pass.
        /// </summary>
        private bool CheckAccessedCategoriesTreshold(string username, TimeIntervalType type, ActionAlertSettings alert, IDictionary<string, CategoryData> categoriesData, out long sum)
        {
            sum = alert.Categories
                .Where(item => categoriesData.ContainsKey(AlertingService.GetIdFromData(username, type, item)))
                .Select(item => categoriesData[AlertingService.GetIdFromData(username, type, item)].AccessedCount)
                .Sum(item => item);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Checking accessed categories threshold sum: {0}, alert configured: {1}", sum, alert.AccessedCount);

            return (sum >= alert.AccessedCount);
        }

        /// <summary>
        /// Each configured limit is multiplied by Constants.Kb and compared with the measured
        /// bytes, and meeting any one of them passes. Example: BytesTotal 100 against 60·Kb in plus
        /// 50·Kb out gives 100·Kb ≤ 110·Kb, so true. Null limits are skipped, and when all are null
        /// the result is false.
        /// </summary>
        private static bool CompareBandwidth(BandwidthData data, AlertBandwidth alert)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Comparing bandwidth data: {0}, alert data: {1}", data, alert);

            if ((alert.BytesTotal != null && alert.BytesTotal * Constants.Kb <= (data.BytesIn + data.BytesOut)) ||
                (alert.BytesDownloaded != null && alert.BytesUploaded != null && alert.BytesDownloaded * Constants.Kb <= data.BytesIn && alert.BytesUploaded * Constants.Kb <= data.BytesOut) ||
                (alert.BytesDownloaded != null && alert.BytesDownloaded * Constants.Kb <= data.BytesIn) ||
                (alert.BytesUploaded != null && alert.BytesUploaded * Constants.Kb <= data.BytesOut))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Emails the alert's addresses and, when set, the user, then logs the alert to the
        /// database. It returns true whenever it completes, so the caller always marks the alert as
        /// sent.
        /// </summary>
        private bool SendAlerts(string username, ActionAlertSettings actionAlert, TimeInterval timeInterval, BandwidthData bandwidth, long count)
        {
            var triggeredTime = DateTime.Now;
            var user = username;

            // Named users are anonymized before they appear in mail and in the log. The all-users
            // placeholder is passed through unchanged.
            if (string.Compare(username, "<AllUsers>", StringComparison.CurrentCulture) != 0)
            {
                user = DataAnonymizer.AnonymizeEntity(EntityType.Account, username);
            }

            var emailMessage = CreateEmailMessage(user, actionAlert, timeInterval, triggeredTime, bandwidth, count);

            // Keeps the composed body without the configured admin text. It is reused for the
            // user's mail and for the database entry.
            var alertMessage = new StringBuilder(emailMessage.Body);

            emailMessage.Body = string.Format("{0}{1}{2}{3}", alertMessage, Environment.NewLine, Environment.NewLine, actionAlert.AlertMessage);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Sending email message to administrator, email body: {0}", emailMessage.Body);

            Alerter.SendEmailMessage(emailMessage);

            // Only a specified-user alert with AlertUser set, whose user has a non-blank email
            // address, also mails the user. That mail gets AlertUserMessage instead of
            // AlertMessage.
            if (actionAlert.MonitoringType == AlertMonitoringType.SpecifiedUser &&
                actionAlert.AlertUser && !string.IsNullOrWhiteSpace(username))
            {
                // The lookup uses the real username, because the anonymized one may not resolve to
                // an address.
                var email = Network.GetUserEmail(username);

                if (!string.IsNullOrWhiteSpace(email))
                {
                    // A message of its own: the administrators' one is still queued for sending.
                    emailMessage = new EmailMessage { Subject = emailMessage.Subject, ToEmailAddresses = new List<string> { email } };
                    emailMessage.Body = string.Format("{0}{1}{2}{3}", alertMessage, Environment.NewLine, Environment.NewLine, actionAlert.AlertUserMessage);

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Sending email message to user: {0}, email body: {1}", email, emailMessage.Body);

                    Alerter.SendEmailMessage(emailMessage);
                }
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Saving alert sent into the database");

            // The stored notification is the composed body alone, without the configured message
            // text, and the user is the possibly anonymized name.
            DataLayer.AddAlert(new AlertLogData
            {
                AlertType = actionAlert.AlertType,

                AppliesToAllUsers = actionAlert.MonitoringType == AlertMonitoringType.AllUsers,

                Name = actionAlert.Name,

                NotificationMessage = alertMessage.ToString(),

                TriggerDate = triggeredTime,

                User = user
            });

            return true;
        }

        /// <summary>
        /// The subject fills the resource format with the alert name. The recipient list is a new
        /// list built from the alert's addresses.
        /// </summary>
        private static EmailMessage CreateEmailMessage(string username, ActionAlertSettings actionAlert, TimeInterval timeInterval, DateTime triggeredTime, BandwidthData bandwidth, long count)
        {
            var subject = string.Format(BeldaTia.Common.Properties.Resources.AlerterAlertEmailSubject, actionAlert.Name);

            var body = ComposeAlertEmailBody(username, actionAlert, timeInterval, triggeredTime, bandwidth, count);

            return new EmailMessage
            {
                Subject = subject,
                Body = body.ToString(),
                ToEmailAddresses = new List<string>(actionAlert.AlertEmailAddresses)
            };
        }

        /// <summary>
        /// Builds the lines for alert name, trigger time, user and interval. FormatingUtils then
        /// appends the details for the alert type, using the bandwidth and count that the check
        /// produced.
        /// </summary>
        private static StringBuilder ComposeAlertEmailBody(string username, ActionAlertSettings actionAlert, TimeInterval timeInterval, DateTime triggeredTime, BandwidthData bandwidth, long count)
        {
            var body = new StringBuilder();

            body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertName, actionAlert.Name); body.Append(Environment.NewLine);
            body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailTriggeredTime, triggeredTime); body.Append(Environment.NewLine);
            // An all-users alert shows the all-users resource text in place of the username
            // argument.
            body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailUsername, (actionAlert.MonitoringType == AlertMonitoringType.AllUsers ? BeldaTia.Common.Properties.Resources.AlerterAlertEmailAllUsers : username)); body.Append(Environment.NewLine);

            FormatingUtils.FormatAlertType(timeInterval, body); body.Append(Environment.NewLine);

            FormatingUtils.FormatActionAlertType(actionAlert, bandwidth, count, body);

            return body;
        }
    }
}
