/*
 * Carries out an administrator's decision on website access approval requests. Both public entry
 * points validate the request first, then read the matching approval-request alerts through the
 * data layer. Allowing builds one temporary allow rule per unapproved alert, registers it with the
 * filter rule settings and marks the alert approved. Denying removes every listed alert.
 * Afterwards the affected requesters are emailed, one message per address, but only when approval
 * notifications are enabled in general settings. The only state is the injected services, and the
 * class is exported as a shared MEF part.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common.Utils;
using BeldaTia.Alerter.Properties;

namespace BeldaTia.Alerter
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(INotificationCenterController))]
    public class NotificationCenterController : INotificationCenterController
    {
        /// <summary>
        /// Injected collaborators: alert storage, filter rules, network user lookup, email sending
        /// and general settings.
        /// </summary>
        private IDataLayer dataLayer;
        private IFilterRulesSettings rulesSettings;
        private INetwork network;
        private IEmailAlerter mailAlerter;
        private IGeneralSettings generalSettings;

        [ImportingConstructor]
        public NotificationCenterController(IDataLayer dataLayer, IFilterRulesSettings rulesSettings,
                                            INetwork network, IEmailAlerter mailAlerter, IGeneralSettings generalSettings)
        {
            this.dataLayer = dataLayer;
            this.rulesSettings = rulesSettings;
            this.network = network;
            this.mailAlerter = mailAlerter;
            this.generalSettings = generalSettings;
        }

        public void DenyTemporaryAccess(NotificationsCenterData notificationsData)
        {
            ValidateTemporaryAccessApprovalRequest(notificationsData);
            // Reads the logs before removal so the email can still be built from them. Only alerts
            // not yet approved are kept for the denial email, while every listed alert is removed.
            var deniedAlerts = GetAlertLogs(notificationsData.AccessApprovalAlerts).Where(alertLogData => !alertLogData.IsApproved).ToList();

            RemoveLogsFromDataBase(notificationsData.AccessApprovalAlerts);
            SendEmailNotifications(deniedAlerts, false, notificationsData.ExpiresAt);
        }

        private void RemoveLogsFromDataBase(List<AccessApprovalAlertData> accessDataList)
        {
            // Deletes each alert by ID with one data-layer call per entry, whether it was approved
            // or not.
            foreach (var accessData in accessDataList)
            {
                dataLayer.RemoveAlert(accessData.AlertID);
            }
        }
        /// <summary>
        /// returns a list with alertIDs and UserName for which the operation failed or null if successed for all the users
        /// </summary>
        public IEnumerable<Tuple<long, string>> AllowTemporaryAccess(NotificationsCenterData notificationsData)
        {
            // Validation throws before any rule is created or any alert is changed.
            ValidateTemporaryAccessApprovalRequest(notificationsData);
            List<AlertLogData> ApprovedAlertLogList = new List<AlertLogData>();
            List<Tuple<long, string>> faildedAlerts = new List<Tuple<long, string>>();
            foreach (var data in notificationsData.AccessApprovalAlerts)
            {
                // Each alert is fetched on its own. An ID with no matching approval-request alert,
                // or one already approved, is skipped and appears in neither the approved list nor
                // the failed list.
                var dbAlert = GetAlertData(new List<long> { data.AlertID }).FirstOrDefault();
                if (dbAlert != null && !dbAlert.IsApproved)
                {
                    try
                    {
                        // The rule is added before the alert is marked approved, so a
                        // UserNotFoundException leaves the alert unapproved. Other exceptions are
                        // not caught and end the call before any email is sent.
                        GenerateTemporaryAccessPolicy(dbAlert, notificationsData.ExpiresAt);
                        dataLayer.ApproveAlert(data.AlertID);
                        ApprovedAlertLogList.Add(dbAlert);
                    }
                    catch (UserNotFoundException ex)
                    {
                        // Records the alert ID together with the user name that failed to resolve,
                        // then moves on to the next alert.
                        faildedAlerts.Add(Tuple.Create(data.AlertID, ex.UserName));

                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "User invalid : Failed to allow temporary access for user: {0}", ex.UserName);
                    }
                }
            }

            // Only alerts that received both a rule and an approval are emailed.
            if (!ApprovedAlertLogList.IsNullOrEmpty())
            {
                SendEmailNotifications(ApprovedAlertLogList, true, notificationsData.ExpiresAt);
            }

            // When nothing failed the method returns null, not an empty list, so callers must
            // check for null.
            if (!faildedAlerts.IsNullOrEmpty())
            {
                return faildedAlerts;
            }
            return null;
        }

        private void SendEmailNotifications(List<AlertLogData> alertLogs, bool isApproved, DateTime expirationDate)
        {
            // Groups by recipient so each address gets one combined email. For example, three logs
            // spread over two addresses, with two logs sharing one address, produce two emails.
            var alertsPerEmailAddress = alertLogs.GroupBy(logData => logData.EmailAddress,
                                                logData => logData,
                                                (key, group) => new { EmailAddress = key, LogsData = group.ToList() });
            foreach (var alertsGroup in alertsPerEmailAddress)
            {
                SendEmailNotification(alertsGroup.EmailAddress, alertsGroup.LogsData, isApproved, expirationDate);
            }
        }

        private IEnumerable<AlertLogData> GetAlertLogs(List<AccessApprovalAlertData> accessDataList)
        {
            // Fetches all listed alerts in a single query.
            var alertIds = accessDataList.Select(data => data.AlertID);
            var alertLogs = GetAlertData(alertIds.ToList());
            return alertLogs;
        }

        private void SendEmailNotification(string emailAddress, List<AlertLogData> alertLogs, bool isAllowed, DateTime expirationDate)
        {

            // Emails go out only when the general setting enables them; otherwise the decision is
            // applied without any notice.
            if (generalSettings.IsApprovalNotificationsEnabled())
            {
                SendEmailAlert(emailAddress, alertLogs, isAllowed, expirationDate);
            }
        }

        private void SendEmailAlert(string emailAddress, List<AlertLogData> alertLogsData, bool isAllowed, DateTime expirationDate)
        {
            // The subject is the AlertEmailMessage resource with the decision text appended, and
            // the body is chosen by whether access was allowed.
            var mailMessage = new EmailMessage()
            {
                Subject = Resources.AlertEmailMessage + (isAllowed ? "Allowed access request" : "Denied access request"),
                Body = isAllowed ? GetApproveRequestEmailMessage(alertLogsData, expirationDate) : GetDenyRequestEmailMessage(alertLogsData),
                ToEmailAddresses = new List<string>() { emailAddress }
            };

            mailAlerter.SendEmailMessage(mailMessage);
        }

        private string GetDenyRequestEmailMessage(List<AlertLogData> alertLogsData)
        {
            var requestedDomains = FormatRequestedDomains(alertLogsData);

            var mailMessageBody = string.Empty;
            // A single log uses singular wording and more logs use plural wording; the {0} slot
            // receives the braced domain list.
            if (alertLogsData.Count == 1)
            {
                mailMessageBody += "Your request for accessing website {0} was denied by the administrator. ";
                mailMessageBody = string.Format(mailMessageBody, requestedDomains);
            }
            else
            {
                mailMessageBody += "Your request for accessing the following websites {0} was denied by the administrator. ";
                mailMessageBody = string.Format(mailMessageBody, requestedDomains);
            }

            return mailMessageBody;
        }

        private string GetApproveRequestEmailMessage(List<AlertLogData> alertLogsData, DateTime expirationDate)
        {
            var requestedDomains = FormatRequestedDomains(alertLogsData);

            var mailMessageBody = string.Empty;

            if (alertLogsData.Count == 1)
            {
                mailMessageBody += "Your request for accessing the website {0} was approved by the administrator. ";
                mailMessageBody += "Please notice that the access period for this website will expire at {1}. ";
                mailMessageBody += "If you need access for more time, please contact your administrator.";
                // expirationDate.ToString() formats the date with the current culture.
                mailMessageBody = string.Format(mailMessageBody, requestedDomains, expirationDate.ToString());
            }
            else
            {
                mailMessageBody += "Your request for accessing the following websites {0} was approved by the administrator. ";
                mailMessageBody += "Please notice that the access period for these websites will expire at {1}. ";
                mailMessageBody += "If you need access for more time, please contact your administrator.";
                mailMessageBody = string.Format(mailMessageBody, requestedDomains, expirationDate.ToString());
            }

            return mailMessageBody;
        }

        private string FormatRequestedDomains(List<AlertLogData> LogsData)
        {
            var username = String.Empty;
            var domain = String.Empty;

            // Builds a braced, comma-separated list: domains a.com and b.com give "{ a.com, b.com
            // }".
            var result = "{ ";

            foreach (var logData in LogsData)
            {
                ExtractUsernameAndDomain(logData, out username, out domain);
                result += domain + ", ";
            }

            // TrimEnd strips every trailing comma and space, including those left by empty
            // domains. For example, "{ a.com, , " becomes "{ a.com", and an empty list ends as "{
            // }".
            result = result.TrimEnd(new char[] { ',', ' ' });

            result += " }";
            return result;
        }

        private void GenerateTemporaryAccessPolicy(AlertLogData dbAlert, DateTime expirationDate)
        {
            var userName = String.Empty;
            var domain = String.Empty;
            ExtractUsernameAndDomain(dbAlert, out userName, out domain);

            SourceFilter sf;
            // A user name that parses as an IP address becomes an address filter with no network
            // lookup. Any other name must resolve through the network, or UserNotFoundException is
            // thrown, which AllowTemporaryAccess records as a failure.
            if (IsIpAddress(userName))
            {
                sf = new IPAddressFilter {AddressOrRange = userName};
            }
            else
            {
                var networkUser = network.ValidateUser(userName);
                if (networkUser.IsNull())
                {
                    throw new UserNotFoundException(userName);
                }
                sf = new UserFilter { Name = networkUser.Name, Sid = networkUser.Sid };
            }

            // Builds an enabled allow-override rule with a fresh ID. Its destination pattern is
            // the domain prefixed with '*', so example.com becomes *example.com. Its sources pair
            // the user or address filter with an expiry filter set to the requested time.
            var rule = new Rule
                           {
                               RuleInfo = new RuleInfo
                                          {
                                              Behavior = RuleBehavior.AllowOverride,
                                              Id = Guid.NewGuid(),
                                              Name = GetTemporaryPolicyName(userName, domain),
                                              Description = GetTemporaryPolicyDescription(userName, domain),
                                              IsEnabled = true
                                          },
                               Action = FinalAction.Allow,
                               Destination =
                                   new List<DestinationFilter>
                                   {
                                       new UrlDestinationFilter { Name = string.Format("*{0}", domain) }
                                   },
                               Source = new List<SourceFilter> { sf, new SchedulerExpiryFilter { ExpireDateTime = expirationDate } }
                           };

            rulesSettings.AddTemporaryRule(rule);
        }

        private void ValidateTemporaryAccessApprovalRequest(NotificationsCenterData notificationsData)
        {
            var logsData = notificationsData.AccessApprovalAlerts;
            // Throws ArgumentException for a null or empty alert list, for any zero alert ID, and
            // for an unset expiry, which is DateTime.MinValue, the default value.
            if (logsData == null || logsData.Count == 0)
            {
                throw new ArgumentException("There should be at least one data in the request list");
            }

            foreach (var logData in logsData)
            {
                if (logData.AlertID == 0)
                {
                    throw new ArgumentException("AlerID cannot be 0");
                }
            }

            if (notificationsData.ExpiresAt == DateTime.MinValue)
            {
                throw new ArgumentException("There should be specified when the temporary policy should expire");
            }
        }

        private IEnumerable<AlertLogData> GetAlertData(List<long> alertsIDs)
        {
            // Restricts the query to approval-request email alerts with the given IDs and no date
            // range.
            AlertsFilter filter = new AlertsFilter
            {
                AlertIDs = alertsIDs,
                AlertType = AlertType.ApprovalRequestEmailAlert,
                DateRange = null
            };

            // Starting at record 0 with Int32.MaxValue as the count asks for every match in one
            // page.
            var pageInfo = new PageInfo
            {
                StartRecord = 0,
                RecordCount = Int32.MaxValue
            };

            var sortInfo = new SortInfo
            {
                SortColumn = SortColumns.DetailsColumn,
                SortDirection = SortOrder.Ascending
            };

            return dataLayer.GetAlerts(filter, pageInfo, sortInfo);
        }

        private void ExtractUsernameAndDomain(AlertLogData data, out string username, out string domain)
        {
            username = string.Empty;
            domain = string.Empty;
            String logData = data.Details;
            int logDataLen = logData.Length;
            // The +6 and +9 skip the lengths of the markers. IndexOf returns -1 when a marker is
            // absent, which makes these start positions 5 and 8.
            int userIndexStart = logData.IndexOf("{user=", StringComparison.InvariantCultureIgnoreCase) + 6;
            int userIndexEnd = logData.IndexOf('}', userIndexStart);
            int domainIndexStart = logData.IndexOf("website \"", StringComparison.InvariantCultureIgnoreCase) + 9;
            int domainIndexEnd = logData.IndexOf('"', domainIndexStart);
            // Both outputs are set only when the positions fall in order, user name first and URL
            // second, inside the text; otherwise both stay empty strings.
            if ((userIndexStart < userIndexEnd) && (userIndexEnd < domainIndexStart) && (domainIndexStart < domainIndexEnd) && (domainIndexEnd < logDataLen))
            {
                username = logData.Substring(userIndexStart, userIndexEnd - userIndexStart);
                String s = logData.Substring(domainIndexStart, domainIndexEnd - domainIndexStart);
                UrlParser ut = new UrlParser(s);
                domain = ut.Domain;
            }
        }

        private string GetTemporaryPolicyName(string username, string domain)
        {
            // The base name comes from the resource pattern filled with the user name. If it
            // clashes with an existing rule name, numbered suffixes are tried in order: when the
            // base name and "base #1" both exist, the result is "base #2".
            var ruleName = string.Format(Resources.TemporaryRuleNamePattern, username);

            var policyNames = rulesSettings.GetRulesInfo().Select(rule => rule.Name);

            var policyCount = 1;
            var suffixedRuleName = ruleName;
            while (policyNames.Contains(suffixedRuleName))
            {
                suffixedRuleName = string.Format("{0} #{1}", ruleName, policyCount++);
            }
            ruleName = suffixedRuleName;
            return ruleName;
        }

        private string GetTemporaryPolicyDescription(string username, string domain)
        {
            // The description pattern gets the user name as {0} and the domain as {1}.
            return string.Format(Resources.TemporaryRuleDescriptionPattern, username, domain);
        }

        private bool IsIpAddress(string ipAddress)
        {
            System.Net.IPAddress address;

            // True for any string that IPAddress.TryParse accepts, whether IPv4 or IPv6.
            return System.Net.IPAddress.TryParse(ipAddress, out address);
        }
    }
}
