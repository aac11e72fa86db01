/*
 * Builds one TelemetryData snapshot of the host machine and the filtering product. GetData is the
 * only public entry point. It gathers system facts from the registry, Windows networking APIs and
 * ComputerInfo, configuration flags from the imported settings services, and yesterday's traffic
 * figures from the data layer. The hourly web activity block is filled in two passes: first four
 * counters per category and hour, then three security counters per hour. Each pass writes a
 * semicolon-separated string into entries it looks up by hour and category. Every collaborator
 * arrives through an MEF import, so the methods can run only after the container has composed the
 * shared instance.
 */
using Microsoft.VisualBasic.Devices;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.ConfigManager;
using IPRange = BeldaTia.Common.Utils.IPRange;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// MEF exports a single shared instance, so all importers of ITelemetryDataProvider get the
    /// same object and the same imported collaborators.
    /// </summary>
    [Export(typeof(ITelemetryDataProvider)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TelemetryDataProvider : ITelemetryDataProvider
    {
        private const int ErrorSuccess = 0;

        /// <summary>
        /// Releases the buffer that NetGetJoinInformation allocates for the domain or workgroup
        /// name; GetJoinStatus calls it whenever that pointer is non-zero.
        /// </summary>
        [DllImport("Netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// A null server name queries the local computer. The name comes back as an unmanaged
        /// buffer in domain, and the join kind comes back in status.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);
        
        #region Imports

        /// <summary>
        /// The MEF container sets the imported properties after construction. Until composition has
        /// run they are null, and any telemetry method that uses them would throw.
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        [Import]
        public IPolicySettings PolicySettings { get; set; }

        [Import]
        public IFilterComm FilterComm { get; set; }

        [Import]
        public IDataLayer DataLayer { get; set; }

        [Import]
        public IProxySettings ProxySettings { get; set; }

        [Import]
        public IAuthorizationSettings AuthorizationSettings { get; set; }

        [Import]
        public IRegistryHelper RegistryHelper { get; set; }

        #endregion

        #region ITelemetryDataProvider Members

        /// <summary>
        /// Each collector is called once and its value stored. A failure in any service call
        /// propagates out and no partial TelemetryData is returned.
        /// </summary>
        public TelemetryData GetData()
        {
            // The nested SysInfo, BeldatiaData and Security objects are created up front because
            // every assignment below writes into them. Proxy is left null here.
            var telemetry = new TelemetryData() { SysInfo = new SystemTelemetryData(), BeldatiaData = new BeldatiaTelemetryData() { Security = new SecurityTelemetryData() }, Version = "3.0" };
            telemetry.SysInfo.CPUFrequency = GetCPU();
            telemetry.SysInfo.RAMMemory = GetRamMemory();
            telemetry.BeldatiaData.BeldatiaType = GetBeldatiaType();

            // The exact, case-sensitive string read from the registry decides whether proxy
            // details are gathered. For any other value, including an empty one, Proxy stays null.
            if (telemetry.BeldatiaData.BeldatiaType == "net")
            {
                telemetry.BeldatiaData.Proxy = new ProxyTelemetryData();
                telemetry.BeldatiaData.Proxy.CachingEnabled = IsCacheEnabled();
                telemetry.BeldatiaData.Proxy.HTTPSScanningEnabled = IsHTTPSScanningEnabled();
                telemetry.BeldatiaData.Proxy.WPADEnabled = IsWPADEnabled();
                telemetry.BeldatiaData.Proxy.AuthenticationType = GetAuthenticationType();
                telemetry.BeldatiaData.Proxy.ProxyType = GetProxyType();
            }

            telemetry.SysInfo.WindowsVersion = GetWindowsVersion();
            telemetry.SysInfo.JoinStatus = GetJoinStatus();
            telemetry.BeldatiaData.AuthenticationEnabled = IsAuthenticationEnabled();
            telemetry.BeldatiaData.Security.BitDefenderEnabled = IsBitDefenderEnabled();
            telemetry.BeldatiaData.Security.KasperskyEnabled = IsKasperskyEnabled();
            telemetry.BeldatiaData.Security.VipreEnabled = IsVipreEnabled();
            telemetry.BeldatiaData.Security.GaldeRelEnabled = IsGaldeRelEnabled();
            telemetry.BeldatiaData.Security.AntiPhishingEnabled = IsAntiphishingEnabled();
            telemetry.BeldatiaData.DatabaseType = GetDatabaseType();
            telemetry.BeldatiaData.DailyEventsNumber = GetDailyEventsNumber();
            telemetry.BeldatiaData.LicensedUsersNumber = GetLicensedUsersNumber();
            telemetry.BeldatiaData.DetectedUsersNumber = GetDetectedUsersNumber();
            telemetry.BeldatiaData.ReputationEnabledOnPolicies = IsReputationEnabledOnPolicies();
            telemetry.BeldatiaData.MinReputationBlockingValue = GetMinReputationOnPolicies();
            telemetry.BeldatiaData.WebBrowsingQuotasEnabled = AreWebBrowsingQuotasEnabled();
            telemetry.BeldatiaData.WebActivity = GetWebActivityData();
            telemetry.BeldatiaData.WhiteListUsersNumber = GetWhiteListedUsersCount();
            telemetry.BeldatiaData.WhiteListSitesNumber = GetWhiteListedSitesCount();
            telemetry.BeldatiaData.BlackListUsersNumber = GetBlackListedUsersCount();
            telemetry.BeldatiaData.BlackListSitesNumber = GetBlackListedSitesCount();

            return telemetry;
        }

        /// <summary>
        /// Traffic data must be collected before security data. Both passes only update hour and
        /// category entries that already exist in the new object, and skip missing ones silently.
        /// </summary>
        protected WebActivityTelemetryData GetWebActivityData()
        {
            WebActivityTelemetryData webActivityData = new WebActivityTelemetryData();
            CollectWebActivityData(webActivityData);
            CollectWebSecurityData(webActivityData);
            return webActivityData;
        }



        #endregion

        #region Private::CollectWebData

        /// <summary>
        /// Classifier category ids 0 through 82 are walked inclusively, which is 83 categories,
        /// each producing 24 hourly entries.
        /// </summary>
        const int LastCategoryId = 82;

        private void CollectWebActivityData(WebActivityTelemetryData webActivityData)
        {

            // Covers all of yesterday, from its midnight up to one millisecond before today's
            // midnight, so that no hit from today is counted.
            DataFilter testFilter = new DataFilter()
            {
                DateRange = new DateRange() { Start = DateTime.Today.Subtract(TimeSpan.FromDays(1)), End = DateTime.Today.Subtract(TimeSpan.FromDays(1)).AddHours(24).AddMilliseconds(-1) },
                Include = new BasicDataFilter(),
                Exclude = new BasicDataFilter()
            };
            // These start empty and are reassigned only for categories found in the database.
            // Stale values from an earlier category are never read, because the formatter runs
            // only under the same non-zero check.
            IEnumerable<ChartData> allowedHits = new List<ChartData>();
            IEnumerable<ChartData> blockedHits = new List<ChartData>();
            IEnumerable<ChartData> downloadBandwidth = new List<ChartData>();
            IEnumerable<ChartData> uploadBandwidth = new List<ChartData>();

            for (var categoryId = 0; categoryId <= LastCategoryId; categoryId++)
            {
                // A result of 0 means the category name has no match in the database; such a
                // category reports "0;0;0;0" for every hour.
                var categoryIdInDatabase = GetDatabaseCategoryId(categoryId);
                if (categoryIdInDatabase != 0)
                {
                    // One filter object is reused for all four queries. Each query sets Action and
                    // BandwidthConstraints immediately before its call, so reordering these lines
                    // would mix the settings between metrics.
                    testFilter.Include.CategoryIds = new List<long>() { categoryIdInDatabase };
                    testFilter.Include.Action = ActionType.Allowed;
                    testFilter.Include.BandwidthConstraints = BandwidthConstraints.None;
                    allowedHits = DataLayer.GetChartData(Metric.HitsCount, testFilter, TimeScaleType.Hour, false);
                    testFilter.Include.Action = ActionType.Blocked;
                    testFilter.Include.BandwidthConstraints = BandwidthConstraints.None;
                    blockedHits = DataLayer.GetChartData(Metric.BlockedHitsCount, testFilter, TimeScaleType.Hour, false);
                    testFilter.Include.Action = ActionType.All;
                    testFilter.Include.BandwidthConstraints = BandwidthConstraints.MinBandwidth;
                    downloadBandwidth = DataLayer.GetChartData(Metric.DownloadBandwidth, testFilter, TimeScaleType.Hour, false);
                    testFilter.Include.Action = ActionType.All;
                    testFilter.Include.BandwidthConstraints = BandwidthConstraints.MaxBandwidth;
                    uploadBandwidth = DataLayer.GetChartData(Metric.UploadBandwidth, testFilter, TimeScaleType.Hour, false);
                }

                string categoryFormatedData;

                // Every hour from 0 to 23 gets an entry, defaulting to four zeros when the
                // category is absent from the database.
                for (var hour = 0; hour < 24; hour++)
                {
                    categoryFormatedData = "0;0;0;0";

                    if (categoryIdInDatabase != 0)
                    {
                        categoryFormatedData = GetCategoryFormatedData(hour, allowedHits, blockedHits, downloadBandwidth, uploadBandwidth);
                    }

                    AddTrafficData(webActivityData, categoryId, hour, categoryFormatedData);
                }
            }
        }

        /// <summary>
        /// Runs three queries over yesterday with the Blocked action, one per policy type. For each
        /// hour it stores "phishing;galdeRel;virus" into that hour's existing security entry.
        /// </summary>
        private void CollectWebSecurityData(WebActivityTelemetryData webActivityData)
        {
            IEnumerable<ChartData> galdeRelHits = new List<ChartData>();
            IEnumerable<ChartData> virusHits = new List<ChartData>();
            IEnumerable<ChartData> phishingHits = new List<ChartData>();
            DataFilter testFilter = new DataFilter()
            {
                DateRange = new DateRange() { Start = DateTime.Today.Subtract(TimeSpan.FromDays(1)), End = DateTime.Today.Subtract(TimeSpan.FromDays(1)).AddHours(24).AddMilliseconds(-1) },
                Include = new BasicDataFilter(),
                Exclude = new BasicDataFilter()
            };

            testFilter.Include.Action = ActionType.Blocked;
            testFilter.Include.BandwidthConstraints = BandwidthConstraints.None;
            // The filter is shared by all three security queries, so its Action and
            // BandwidthConstraints must be set before the first call.
            virusHits = DataLayer.GetSecurityChartData(testFilter, BasicPolicyType.Virus, TimeScaleType.Hour);

            phishingHits = DataLayer.GetSecurityChartData(testFilter, BasicPolicyType.Phishing, TimeScaleType.Hour);

            galdeRelHits = DataLayer.GetSecurityChartData(testFilter, BasicPolicyType.GaldeRel, TimeScaleType.Hour);

            for (var hour = 0; hour < 24; hour++)
            {
                string securityFormatedData = GetSecurityFormatedData(hour, phishingHits, galdeRelHits, virusHits);

                // When no entry exists for this hour the security string is dropped without error.
                HourTelemetryData hourData = webActivityData.hourlyData.Find(p => p.hour == hour);

                if (hourData != null)
                {
                    hourData.webSecurityData.securityData = securityFormatedData;
                }
            }
        }

        /// <summary>
        /// Overwrites the string of one category within one hour. Nothing happens when either the
        /// hour or the category entry is missing.
        /// </summary>
        private void AddTrafficData(WebActivityTelemetryData webActivityData, int categoryId, int hour, string categoryDataResult)
        {
            HourTelemetryData hourData = webActivityData.hourlyData.Find(p => p.hour == hour);

            if (hourData != null)
            {
                CategoryActivityData categoryData = hourData.categoriesData.Find(p => p.categoryID == categoryId);

                if (categoryData != null)
                {
                    categoryData.categoryData = categoryDataResult;
                }
            }
        }

        /// <summary>
        /// The first data point whose Key.Hour equals hour supplies each count, and a missing point
        /// yields 0. For example, with phishing 3 at hour 5, no rel points and virus 7, the result
        /// is "3;0;7".
        /// </summary>
        private string GetSecurityFormatedData(int hour, IEnumerable<ChartData> phishingHits, IEnumerable<ChartData> galdeRelHits, IEnumerable<ChartData> virusHits)
        {
            string securityFormatedData = string.Empty;
            if (phishingHits.Any(p => p.Key.Hour == hour))
            {
                long phishingCount = phishingHits.First(p => p.Key.Hour == hour).Value;
                securityFormatedData += phishingCount + ";";
            }
            else
            {
                securityFormatedData += "0;";
            }

            if (galdeRelHits.Any(p => p.Key.Hour == hour))
            {
                long galdeRelCount = galdeRelHits.First(p => p.Key.Hour == hour).Value;
                securityFormatedData += galdeRelCount + ";";
            }
            else
            {
                securityFormatedData += "0;";
            }

            if (virusHits.Any(p => p.Key.Hour == hour))
            {
                long virusCount = virusHits.First(p => p.Key.Hour == hour).Value;
                securityFormatedData += virusCount;
            }
            else
            {
                securityFormatedData += "0";
            }

            return securityFormatedData;
        }

        /// <summary>
        /// The result has the order allowed;blocked;download;upload, with 0 for any series lacking
        /// that hour. For example, allowed 12, no blocked point, download 5000 and upload 300 give
        /// "12;0;5000;300".
        /// </summary>
        private string GetCategoryFormatedData(int hour, IEnumerable<ChartData> allowedHits, IEnumerable<ChartData> blockedHits, IEnumerable<ChartData> downloadBandwidth, IEnumerable<ChartData> uploadBandwidth)
        {
            string categoryFormatedData = string.Empty;
            if (allowedHits.Any(p => p.Key.Hour == hour))
            {
                long allowedCount = allowedHits.First(p => p.Key.Hour == hour).Value;
                categoryFormatedData += allowedCount + ";";
            }
            else
            {
                categoryFormatedData += "0;";
            }

            if (blockedHits.Any(p => p.Key.Hour == hour))
            {
                long blockedCount = blockedHits.First(p => p.Key.Hour == hour).Value;
                categoryFormatedData += blockedCount + ";";
            }
            else
            {
                categoryFormatedData += "0;";
            }

            if (downloadBandwidth.Any(p => p.Key.Hour == hour))
            {
                long downloadBandwidthCount = downloadBandwidth.First(p => p.Key.Hour == hour).Value;
                categoryFormatedData += downloadBandwidthCount + ";";
            }
            else
            {
                categoryFormatedData += "0;";
            }

            if (uploadBandwidth.Any(p => p.Key.Hour == hour))
            {
                long uploadBandwidthCount = uploadBandwidth.First(p => p.Key.Hour == hour).Value;
                categoryFormatedData += uploadBandwidthCount;
            }
            else
            {
                categoryFormatedData += "0";
            }

            return categoryFormatedData;
        }

        /// <summary>
        /// Maps a classifier id to a database id by matching the category name exactly. The
        /// database list is rebuilt on every call, so the 83-category loop queries all 82 database
        /// ids once per category.
        /// </summary>
        private int GetDatabaseCategoryId(int categoryId)
        {
            SiteCategoryClassifier siteCategoryClassifier = new SiteCategoryClassifier();

            string categoryName = siteCategoryClassifier.GetCategoryNameById(categoryId);
            List<DatabaseCategoryData> categoryDataList = GetCategoryDataFromDatabase();

            // List.Find on a struct list returns default(DatabaseCategoryData) when nothing
            // matches. Its id is then 0, which callers read as "not in database"; real ids start
            // at 1.
            var categoryDataInDatabase = categoryDataList.Find(p => p.name.Equals(categoryName));


            int categoryIdInDatabase = categoryDataInDatabase.id;

            return categoryIdInDatabase;
        }

        /// <summary>
        /// Asks the data layer for ids 1 to 82 and keeps only those whose name is non-empty. Ids
        /// returning an empty string are left out, so they can never match.
        /// </summary>
        private List<DatabaseCategoryData> GetCategoryDataFromDatabase()
        {
            var categoryDataList = new List<DatabaseCategoryData>();
            for (var i = 1; i <= 82; i++)
            {
                var categoryName = DataLayer.GetCategoryById(i);

                if (categoryName != string.Empty)
                {
                    categoryDataList.Add(new DatabaseCategoryData()
                    {
                        id = i,
                        name = categoryName
                    });
                }
            }

            return categoryDataList;
        }

        #endregion

        #region Private::Filter data

        protected string GetWindowsVersion()
        {
            return Environment.OSVersion.VersionString;
        }

        
        protected string GetCPU()
        {
            // Returns the processor name text of the first CPU from the registry, and GetData
            // stores it as CPUFrequency.
            return RegistryHelper.GetValue(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString");
        }

        protected int GetRamMemory()
        {
            ComputerInfo ci = new ComputerInfo();
            ulong memSize = ci.TotalPhysicalMemory;

            // Converts bytes to mebibytes with integer division. For example, 8589934592 bytes /
            // 1048576 = 8192.
            return (int)(memSize / (1024 * 1024));
        }

        protected int GetDetectedUsersNumber()
        {
            int count = 0;
            // TryParse sets count to 0 when the licensing status string is not a valid integer, so
            // an unreadable status reports zero users.
            int.TryParse(FilterComm.GetLicensingStatusString(LicensingStatusType.UsersDetected), out count);

            return count;
        }

        protected bool IsCacheEnabled()
        {
            return ProxySettings.GetProxyCacheSettings().Enabled;
        }

        protected bool IsHTTPSScanningEnabled()
        {
            return ProxySettings.GetProxyHttpsSettings().InspectionEnabled;
        }

        protected bool IsWPADEnabled()
        {
            return ProxySettings.GetProxySettings().UseWPADService;
        }

        /// <summary>
        /// Returns "None" when authentication is off. Otherwise it returns the enum name of the
        /// configured type, reading the proxy settings a second time to get it.
        /// </summary>
        protected string GetAuthenticationType()
        {
            var authenticationEnabled = ProxySettings.GetProxySettings().AuthenticationEnabled;
            if (!authenticationEnabled)
            {
                return "None";
            }

            return ProxySettings.GetProxySettings().AuthenticationType.ToString();
        }

        protected bool IsAuthenticationEnabled()
        {
            return AuthorizationSettings.GetAuthenticationState();
        }

        protected bool IsVipreEnabled()
        {
            return PolicySettings.GetAntivirusEngineState(AntivirusEngine.VIPRE);
        }

        protected bool IsBitDefenderEnabled()
        {
            return PolicySettings.GetAntivirusEngineState(AntivirusEngine.BitDefender);
        }

        protected bool IsKasperskyEnabled()
        {
            return PolicySettings.GetAntivirusEngineState(AntivirusEngine.Kaspersky);
        }

        protected bool IsGaldeRelEnabled()
        {
            return PolicySettings.GetGaldeRelState();
        }

        protected bool IsAntiphishingEnabled()
        {
            return PolicySettings.GetAntiphishingState();
        }

        protected string GetDatabaseType()
        {
            return GeneralSettings.GetDatabaseSettings().DatabaseType.ToString();

        }

        protected int GetLicensedUsersNumber()
        {
            int count = 0;
            // As with detected users, a non-numeric licensing string yields 0.
            int.TryParse(FilterComm.GetLicensingStatusString(LicensingStatusType.UsersLicensed), out count);

            return count;

        }

        /// <summary>
        /// Counts all hits, allowed and blocked, over the whole of yesterday, using the same date
        /// window as the hourly collectors.
        /// </summary>
        protected int GetDailyEventsNumber()
        {
            DataFilter testFilter = new DataFilter()
            {
                DateRange = new DateRange() { Start = DateTime.Today.Subtract(TimeSpan.FromDays(1)), End = DateTime.Today.Subtract(TimeSpan.FromDays(1)).AddHours(24).AddMilliseconds(-1) },
                Include = new BasicDataFilter(),
                Exclude = new BasicDataFilter()
            };

            testFilter.Include.Action = ActionType.All;
            int hitsNumber = DataLayer.GetHitsCount(testFilter);

            return hitsNumber;
        }

        protected string GetProxyType()
        {
            // Listening on all interfaces is reported as "Proxy", and any other setting as
            // "Gateway".
            if (ProxySettings.GetProxySettings().ListenToAllInterfaces)
            {
                return "Proxy";
            }

            return "Gateway";
        }

        protected bool IsReputationEnabledOnPolicies()
        {
            IEnumerable<PolicySettingsInformation> policies = PolicySettings.GetPolicies(PolicySettingType.WebFiltering);

            // Loads the policies one at a time until one has reputation blocking enabled. The
            // result is false when no web filtering policy exists.
            return policies.Any(x => PolicySettings.GetWebFilteringPolicy(x.ID).WebGradeReputation.EnableBlocking);

        }

        protected int GetMinReputationOnPolicies()
        {
            IEnumerable<PolicySettingsInformation> policies = PolicySettings.GetPolicies(PolicySettingType.WebFiltering);

            // The minimum starts from the first policy's threshold, or 40 when there are no
            // policies. For example, thresholds 60, 35 and 50 give 35.
            int minReputation = policies.Any() ? PolicySettings.GetWebFilteringPolicy(policies.First().ID).WebGradeReputation.ThresholdIndex : 40;
            int currentReputation = 0;
            foreach (PolicySettingsInformation policy in policies)
            {
                currentReputation = PolicySettings.GetWebFilteringPolicy(policy.ID).WebGradeReputation.ThresholdIndex;
                if (currentReputation <  minReputation)
                {
                    minReputation = currentReputation;
                }
            }
            
            return minReputation;
         
        }

        protected bool AreWebBrowsingQuotasEnabled()
        {
            IEnumerable<PolicySettingsInformation> policies = PolicySettings.GetPolicies(PolicySettingType.ContentCategories);

            // Quotas count as enabled as soon as at least one content-category policy exists,
            // whatever its settings.
            return policies.Any();
        }

        protected string GetBeldatiaType()
        {
            // The product edition string read here drives the "net" check in GetData.
            const string VersionTypeKeyPath = @"SOFTWARE\LANDETRO\WebMonitor";

            return RegistryHelper.GetValue(VersionTypeKeyPath, "WMonVerExact");
        }

        protected int GetWhiteListedUsersCount()
        {
            // Users are counted by address: an IP range entry counts as every address it contains.
            IEnumerable<UserEntity> users = PolicySettings.GetWhitelistPolicy().Users;

            return GetTotalUsersCount(users);
        }

        protected int GetWhiteListedSitesCount()
        {

            IEnumerable<string> websites = PolicySettings.GetWhitelistPolicy().Websites;

            // Each website entry counts once; no grouping or de-duplication is done.
            return websites.Count();
        }

        protected int GetBlackListedUsersCount()
        {
            IEnumerable<UserEntity> users = PolicySettings.GetBlacklistPolicy().Users;

            return GetTotalUsersCount(users);
        }

        /// <summary>
        /// Each entry adds 1. A parsable IP range adds its address count minus that 1, so a
        /// 10-address range contributes 1 + 10 - 1 = 10. A range that fails to parse still counts
        /// as one user.
        /// </summary>
        private static int GetTotalUsersCount(IEnumerable<UserEntity> users)
        {
            int totalUserCount = 0;
            IPRange ipRange;
            foreach (UserEntity user in users)
            {
                totalUserCount++;
                if (user.EntityType == UserEntityType.IPRange)
                {
                    if (IPRange.TryParse(user.Value, out ipRange))
                    {
                        totalUserCount += ipRange.IPRangeToIPList().Count() - 1;
                    }
                }
            }
            return totalUserCount;
        }

        protected int GetBlackListedSitesCount()
        {
            IEnumerable<string> websites = PolicySettings.GetBlacklistPolicy().Websites;

            return websites.Count();
        }

        /// <summary>
        /// Mirrors the four join states of the Win32 NetGetJoinInformation API, in the same 0 to 3
        /// order, so the marshaled integer maps directly.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }


        protected string GetJoinStatus()
        {
            IntPtr domainPointer = IntPtr.Zero;
            NetJoinStatus status = NetJoinStatus.NetSetupUnknownStatus;

            try
            {
                // The API's return code is not checked, so the outcome is judged only by the
                // status value left after the call.
                NetGetJoinInformation(null, out domainPointer, out status);
            }
            finally
            {
                // The finally block frees the name buffer even when the call throws, so the
                // unmanaged allocation is not leaked.
                if (domainPointer != IntPtr.Zero)
                {
                    NetApiBufferFree(domainPointer);
                }
            }
            // A status outside the four known values leaves the result as an empty string.
            string joinStatus = string.Empty;
            switch (status)
            {
                case NetJoinStatus.NetSetupDomainName:
                    joinStatus = "Domain";
                    break;
                case NetJoinStatus.NetSetupUnjoined:
                    joinStatus = "Unjoined";
                    break;
                case NetJoinStatus.NetSetupUnknownStatus:
                    joinStatus = "Unknown";
                    break;
                case NetJoinStatus.NetSetupWorkgroupName:
                    joinStatus = "Workgroup";
                    break;
            }

            return joinStatus;
        }
        #endregion


        #region Private::DatabaseCategory

        /// <summary>
        /// Pairs a database category id with its name. The default value, with id 0 and a null
        /// name, doubles as the "not found" result of List.Find.
        /// </summary>
        private struct DatabaseCategoryData
        {
            public int id;
            public string name;
        }

        #endregion

    }

}
