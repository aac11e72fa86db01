/*
 * Runs one call from each group of the web UI services library against a live service and prints a
 * one-line summary of each result, or the first line of its error. Show wraps every call: it
 * counts any exception into failures, reports a sequence by its count and first element, and
 * formats other values with Describe. Main builds one last-week filter shared by the security and
 * quota calls. Its exit code is the number of calls that threw.
 */
using System;
using System.Collections;
using System.Linq;
using System.ServiceModel;
using LANDETRO.WebMonitor.UI.Services;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.DataProvider;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace UIServicesExample
{
    /// <summary>
    /// Calls one wrapper of each group of the web UI services library against the running service
    /// (endpoints in UIServicesExample.exe.config) and prints what comes back, or the error.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Returned by Main, so the exit code is zero only when no call threw.
        /// </summary>
        private static int failures;

        private static void Show(string group, Func<object> call)
        {
            Console.Write("{0}: ", group);
            try
            {
                object result = call();
                var items = result as IEnumerable;
                // A string is also an IEnumerable of char, so it is excluded here and printed as a
                // value rather than as a character count.
                if (items != null && !(result is string))
                {
                    var list = items.Cast<object>().ToList();
                    Console.WriteLine("{0} item(s){1}", list.Count, list.Count > 0 ? ", first: " + Describe(list[0]) : "");
                }
                else
                {
                    Console.WriteLine(Describe(result));
                }
            }
            catch (Exception e)
            {
                failures++;
                // Only the first line of the message is printed, so multi-line service faults stay
                // on one output line.
                Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message.Split('\n')[0]);
            }
        }

        /// <summary>The value's public properties, one level deep.</summary>
        private static string Describe(object value)
        {
            // Simple values print through ToString; anything else lists its public properties
            // once, without recursing, so a nested object shows only its own ToString.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value == null ? "(null)" : value.ToString();
            }
            return "{ " + string.Join(", ", value.GetType().GetProperties().Select(p => p.Name + " = " + p.GetValue(value))) + " }";
        }

        private static int Main()
        {
            // Covers seven days back to today at day scale and returns the first 10 records
            // (StartRecord 0, RecordCount 10); U5 and U7 both use it.
            var lastWeek = new Filter
            {
                Type = FilterType.Viruses,
                DateRange = new DateRange { StartDate = DateTime.Today.AddDays(-7), EndDate = DateTime.Today },
                TimeScale = TimeScale.Day,
                PageInfo = new PageInfo { StartRecord = 0, RecordCount = 10 }
            };

            Show("U1 unified policies", () => new FilterRuleSettingsService().GetAllUnifiedPolicy());
            Show("U2 remote rules (policies)", () => new RemoteRulesSettingsService().GetRulesInfo());
            Show("U3 file types (scanning categories)", () => new FileTypeSettingsService().GetScanningFileCategories());
            Show("U4 live dashboard (overview)", () => new JustInTimeService().GetOverviewData());
            Show("U5 security dashboard (security hits, last week)", () => new DashboardSecurityPageDataProvider().GetTotalSecurityHits(lastWeek));
            Show("U6 web insights (average hits per day)", () => new WebInsightsService().GetAverage(new WebInsightsFilter { TimeScale = TimeScale.Day, Metrics = Metric.Hits, ViewDataForUsers = new long[0] }));
            Show("U7 quotas (quota items)", () => new WebBrowsingService().GetQuotaItemsCount(lastWeek));
            Show("U8 engines and updates (categorization auto-update)", () => new AutoUpdateService().GetAutoUpdateSettings(EngineType.BrightCloud));
            Show("U9 proxy (settings)", () => new ProxySettingsService().GetProxySettings());
            Show("U10 logging settings", () => new LoggingSettingsService().GetLoggingSettings());
            // The expected refusals are turned into results, so they print as outcomes and don't
            // count as failures; any other exception still reaches Show.
            Show("U11 service control (unknown administrator)", () =>
            {
                try
                {
                    new BeldaTiaServicesController().ValidateAdminCredentials(new Credentials { UserName = "nobody", Password = "none" });
                    return "accepted";
                }
                catch (UserNotFoundException e)
                {
                    return "refused: user not found: " + e.UserName;
                }
                catch (WrongPasswordException e)
                {
                    return "refused: wrong password for " + e.UserName;
                }
            });
            Show("U12 start-up task alerts", () => new StartupTasksAlertService().GetStartUpTasksAlertList());
            Show("U13 licensing (status through its converter)", () =>
            {
                // The "*" name picks the configured client endpoint for this contract; Abort in
                // finally tears the factory down without waiting, whether or not the call
                // succeeded.
                var factory = new ChannelFactory<LANDETRO.WebMonitor.UI.Services.Licensing.ILicensingService>("*");
                try
                {
                    var information = factory.CreateChannel().GetLicensingInformation();
                    return LicensingServiceConverter.ToLicensingStatus(information.Status) + ", evaluation days left: " + information.EvaluationDaysRemaining;
                }
                finally
                {
                    factory.Abort();
                }
            });
            return failures;
        }
    }
}
