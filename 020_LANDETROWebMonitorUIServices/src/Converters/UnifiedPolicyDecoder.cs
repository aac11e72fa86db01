/*
 * Turns one UnifiedPolicySettings model into the filter and threshold objects of a rule, in two
 * forms: FilterRuleSettings types and RemoteRulesSettings types. Each public Generate method reads
 * one group of fields from the stored settings, skips collections that are null, and builds
 * filters from the rest. Names such as users, groups, applications, web categories and file types
 * are resolved through service calls, so generating filters can block on the network and can
 * throw. The remote source and web-category filters are built by first making the
 * FilterRuleSettings filters and then mapping them with RemoteRulesConverter. No public method
 * depends on another having been called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Services.FilterRuleSettings;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.Network;
using FileType = LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    class UnifiedPolicyDecoder
    {
        /// <summary>
        /// Policy settings given to the constructor. Every Generate method reads this object and
        /// never changes it.
        /// </summary>
        private UnifiedPolicySettings value;
        /// <summary>
        /// One client, made per decoder and shared by all user and group lookups. Each name looked
        /// up costs one validation call on it.
        /// </summary>
        private NetworkServiceClient NetworkServiceClient;

        public UnifiedPolicyDecoder(UnifiedPolicySettings value)
        {
            this.value = value;
            this.NetworkServiceClient = new NetworkServiceClient();
        }
        /// <summary>
        /// Builds the destination list in a fixed order: included sites, excluded sites, included
        /// applications, excluded applications, web categories, application categories, reputation,
        /// then the malicious-site filter. A null collection adds nothing, and an empty settings
        /// object gives an empty list, not null.
        /// </summary>
        public List<DestinationFilter> GenerateFilters()
        {
            var filters = new List<DestinationFilter>();
            if (value.IncludedSites != null)
            {
                filters.AddRange(GenerateSiteFilters(value.IncludedSites));
            }
            if (value.ExcludedSites != null)
            {
                filters.AddRange(GenerateSiteFilters(value.ExcludedSites, true));
            }
            if (value.IncludedApplications != null)
            {
                // Application names are first resolved to Application models through the
                // applications settings service, then wrapped in filters.
                filters.AddRange(GenerateApplicationsFilters(ConvertApplications(value.IncludedApplications)));
            }
            if (value.ExcludedApplications != null)
            {
                filters.AddRange(GenerateApplicationsFilters(ConvertApplications(value.ExcludedApplications), true));
            }
            if (value.IncludedWebCategories != null)
            {
                // Only included web categories are read here. Each name becomes whatever
                // ConvertWebCategories finds for it, which can be null for a name it does not
                // know.
                filters.AddRange(GenerateWebCategoriesFilters(ConvertWebCategories( value.IncludedWebCategories)));

            }
            if (value.IncludedApplicationsCategory != null)
            {
                filters.AddRange(GenerateAppCategoriesFilters(value.IncludedApplicationsCategory));
            }
            if (value.Reputation != null)
            {
                filters.Add(new ReputationIndexFilter()
                {
                    Start = value.Reputation.Start,
                    End = value.Reputation.End
                });
            }
            // The malicious-website filter is added for every rule type except Default. For those
            // rules it is present even when UrlScanning is false, and then it carries IsEnabled =
            // false.
            if (value.RuleType != RuleType.Default)
            {
                filters.Add(new MaliciousWebsitesFilter()
                {
                    IsEnabled = value.UrlScanning
                });
            }
            return filters;
        }

        /// <summary>
        /// Remote counterpart of GenerateFilters. It reads only sites, web categories and
        /// reputation, so application, application-category and malicious-site settings produce
        /// nothing in this list.
        /// </summary>
        public List<RemoteRulesSettings.DestinationFilter> GenerateRemoteDestinationFilters()
        {
            var filters = new List<RemoteRulesSettings.DestinationFilter>();
            if (value.IncludedSites != null)
            {
                filters.AddRange(GenerateRemoteSiteFilters(value.IncludedSites));
            }
            if (value.ExcludedSites != null)
            {
                filters.AddRange(GenerateRemoteSiteFilters(value.ExcludedSites, true));
            }
            if (value.IncludedWebCategories != null)
            {
                filters.AddRange(GenerateRemoteWebCategoriesFilters(ConvertToRemoteWebCategories(value.IncludedWebCategories)));
            }
            if (value.Reputation != null)
            {
                filters.Add(new RemoteRulesSettings.ReputationIndexFilter()
                {
                    Start = value.Reputation.Start,
                    End = value.Reputation.End
                });
            }
            return filters;
        }

        /// <summary>
        /// Builds source filters in this order: included users, excluded users, included groups,
        /// excluded groups, included IPs, excluded IPs, then schedule expiry. User and group names
        /// that fail validation are dropped.
        /// </summary>
        public List<SourceFilter> GenerateSourceFilters()
        {
            var filters = new List<SourceFilter>();
            if (value.IncludedUsers != null)
            {
                filters.AddRange(GenerateUsersFilters(value.IncludedUsers));
            }
            if (value.ExcludedUsers != null)
            {
                filters.AddRange(GenerateUsersFilters(value.ExcludedUsers, true));
            }
            if (value.IncludedGroups != null)
            {
                filters.AddRange(GenerateGroupsFilters(value.IncludedGroups));
            }
            if (value.ExcludedGroups != null)
            {
                filters.AddRange(GenerateGroupsFilters(value.ExcludedGroups, true));
            }
            if (value.IncludedIPs != null)
            {
                filters.AddRange(GenerateIPFilters(value.IncludedIPs));
            }
            if (value.ExcludedIPs != null)
            {
                filters.AddRange(GenerateIPFilters(value.ExcludedIPs, true));
            }
            if (value.ScheduleExpiry != null)
            {
                filters.Add(new SchedulerExpiryFilter()
                {
                    ExpireDateTime = value.ScheduleExpiry.ExpireDateTime
                });
            }
            return filters;
        }

        /// <summary>
        /// Remote identity filters come in a different order from GenerateSourceFilters: included
        /// users, included groups, then excluded users and excluded groups. IP and expiry settings
        /// are not read here.
        /// </summary>
        public List<RemoteRulesSettings.WindowsIdentityFilter> GenerateRemoteSourceFilters()
        {
            var filters = new List<RemoteRulesSettings.WindowsIdentityFilter>();
            if (value.IncludedUsers != null)
            {
                filters.AddRange(GenerateRemoteUsersFilters(value.IncludedUsers));
            }
            if (value.IncludedGroups != null)
            {
                filters.AddRange(GenerateRemoteGroupsFilters(value.IncludedGroups));
            }
            if (value.ExcludedUsers != null)
            {
                filters.AddRange(GenerateRemoteUsersFilters(value.ExcludedUsers, true));
            }
            if (value.ExcludedGroups != null)
            {
                filters.AddRange(GenerateRemoteGroupsFilters(value.ExcludedGroups, true));
            }
            return filters;
        }

        /// <summary>
        /// At most one threshold is returned. If both a bandwidth and a time threshold are set, the
        /// bandwidth one wins and the time threshold is ignored. If neither is set, the result is
        /// null.
        /// </summary>
        public Threshold GenerateThreshold()
        {
            if (value.BandwidthThreshold != null)
                return ConvertToBandwidthThreshold(value.BandwidthThreshold);
            if (value.TimeThreshold != null)
                return ConvertToSurfTimeThreshold(value.TimeThreshold);
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when ScheduleItems is null. An empty
        /// ScheduleItems gives an empty list.
        /// </summary>
        public List<SchedulerFilter> GenerateScheduleFilters()
        {
            if (value.ScheduleItems != null)
                return ConvertToRuleSchedules().ToList();
            return null;
        }

        public List<RemoteRulesSettings.SchedulerFilter> GenerateRemoteScheduleFilters()
        {
            if (value.ScheduleItems != null)
                return ConvertToRemoteRuleSchedules().ToList();
            return null;
        }
        /// <summary>
        /// Collects predefined file types, file categories and custom file types into one list.
        /// Each group is resolved against its own fresh service client, so all three being set
        /// means three service calls.
        /// </summary>
        public List<FileTypeFilter> GenerateFileTypesFilter()
        {
            var filters = new List<FileTypeFilter>();
            if (value.IncludedFileTypes != null)
            {
                filters.AddRange(ConvertFileTypes(value.IncludedFileTypes));
            }
            if (value.IncludedFileTypeCategories != null)
            {
                filters.AddRange(ConvertFileCategories(value.IncludedFileTypeCategories));
            }
            if (value.IncludedCustomFileTypes != null)
            {
                filters.AddRange(ConvertCustomFileTypes(value.IncludedCustomFileTypes));
            }
            return filters;


        }


        /// <summary>
        /// Matches custom types by their reported MIME type, not by name. Each matching service
        /// entry gives one filter marked IsCustom. Input strings with no match are dropped, and a
        /// duplicate input string does not create a duplicate filter.
        /// </summary>
        private IEnumerable<FileTypeFilter> ConvertCustomFileTypes(IEnumerable<string> customFileTypes)
        {
            var serviceClient = new FileTypeSettings.FileTypeSettingsServiceClient();
            var filters = new List<SingleFileTypeFilter>();
            try
            {
                var fileTypes = serviceClient.GetCustomFileTypes();
                filters.AddRange(fileTypes.Where(s => customFileTypes.Contains(s.MimeTypeReported)).Select(d => new SingleFileTypeFilter
                {
                    FileTypeId = d.ID,
                    IsCustom = true
                }));
                return filters;
            }
            catch (Exception)
            {
                // The client is aborted before the exception is rethrown, so the failure reaches
                // the caller unchanged.
                serviceClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Makes one URL filter per site string, as given, keeping input order and duplicates. The
        /// flag marks every filter in the call alike.
        /// </summary>
        private List<DestinationFilter> GenerateSiteFilters(IEnumerable<string> sites, bool isExcluded = false)
        {
            var result = new List<DestinationFilter>();
            result.AddRange(sites.Select((site) => new UrlDestinationFilter() { Name = site, IsExcluded = isExcluded }));
            return result;
        }
        
        private List<RemoteRulesSettings.DestinationFilter> GenerateRemoteSiteFilters(IEnumerable<string> sites, bool isExcluded = false)
        {
            var result = new List<RemoteRulesSettings.DestinationFilter>();
            result.AddRange(sites.Select((site) => new RemoteRulesSettings.UrlDestinationFilter() { Name = site, IsExcluded = isExcluded }));
            return result;
        }
        
        /// <summary>
        /// Each resolved Application is wrapped as it is. The isExcluded flag applies to the whole
        /// batch.
        /// </summary>
        private IEnumerable<DestinationFilter> GenerateApplicationsFilters(IEnumerable<Application> applications,bool isExcluded=false)
        {
            var result = new List<DestinationFilter>();
            result.AddRange(applications.Select((app) => new ApplicationFilter() { ApplicationData = app, IsExcluded =  isExcluded}));
            return result;
        }

        /// <summary>
        /// Web category filters carry no exclusion flag, so every one of them acts as an inclusion.
        /// </summary>
        private IEnumerable<DestinationFilter> GenerateWebCategoriesFilters(IEnumerable<Category> webCategories)
        {
            var result = new List<DestinationFilter>();
            result.AddRange(webCategories.Select(cat => new WebCategoryFilter()
            {
                Category = cat
            }));
            return result;
        }

        /// <summary>
        /// Application categories are passed by name with no lookup, unlike web categories.
        /// </summary>
        private IEnumerable<DestinationFilter> GenerateAppCategoriesFilters(IEnumerable<string> appCategories)
        {
            var result = new List<DestinationFilter>();
            result.AddRange(appCategories.Select(cat => new ApplicationCategoryFilter()
            {
                Name = cat
            }));
            return result;
        }
        
        private IEnumerable<RemoteRulesSettings.DestinationFilter> GenerateRemoteWebCategoriesFilters(IEnumerable<RemoteRulesSettings.Category> webCategories)
        {
            var result = new List<RemoteRulesSettings.DestinationFilter>();
            result.AddRange(webCategories.Select(cat => new RemoteRulesSettings.WebCategoryFilter()
            {
                Category = cat
            }));
            return result;
        }

        /// <summary>
        /// Each name is checked with ValidateUser. A null result drops that user without error, so
        /// the output can be shorter than the input. The SID comes from the validated entity, while
        /// Name keeps the input string.
        /// </summary>
        private IEnumerable<SourceFilter> GenerateUsersFilters(IEnumerable<string> users, bool isExcluded = false)
        {
            var userFilters = new List<SourceFilter>();
            foreach (var user in users)
            {
                var entity = this.NetworkServiceClient.ValidateUser(user);
                if (entity != null)
                {
                    userFilters.Add(new UserFilter()
                    {
                        Name = user,
                        Sid = entity.Sid,
                        IsExcluded = isExcluded
                    });
                }
            }
            return userFilters;
        }
        
        private IEnumerable<RemoteRulesSettings.WindowsIdentityFilter> GenerateRemoteUsersFilters(IEnumerable<string> users, bool isExcluded = false)
        {
            // The local filters are built with the default isExcluded of false, and the requested
            // flag is passed to RemoteRulesConverter.AsRemote for each one instead. Because Select
            // is lazy, AsRemote runs only when the caller enumerates the result, but the
            // validation calls have already been made by this point.
            var localUserFilters = GenerateUsersFilters(users);
            return localUserFilters.Select(filter => RemoteRulesConverter.AsRemote(filter as UserFilter, isExcluded));
        }

        /// <summary>
        /// Same validate-then-filter pattern as users, using ValidateGroup. Groups that do not
        /// validate are dropped.
        /// </summary>
        private IEnumerable<SourceFilter> GenerateGroupsFilters(IEnumerable<string> groups, bool isExcluded = false)
        {
            var groupFilters = new List<SourceFilter>();
            foreach (var group in groups)
            {
                var entity = this.NetworkServiceClient.ValidateGroup(group);
                if (entity != null)
                {
                    groupFilters.Add(new GroupFilter()
                    {
                        Name = group,
                        Sid = entity.Sid,
                        IsExcluded = isExcluded
                    });
                }
            }
            return groupFilters;
        }

        
        /// <summary>
        /// As with users, the exclusion flag goes to AsRemote, not to the local filters built here.
        /// </summary>
        private IEnumerable<RemoteRulesSettings.WindowsIdentityFilter> GenerateRemoteGroupsFilters(IEnumerable<string> groups, bool isExcluded = false)
        {
            var localFilters = GenerateGroupsFilters(groups);
            return localFilters.Select(filter => RemoteRulesConverter.AsRemote(filter as GroupFilter, isExcluded));
        }

        /// <summary>
        /// IP strings are stored unparsed as AddressOrRange, one filter each. Nothing is validated
        /// at this stage.
        /// </summary>
        private IEnumerable<SourceFilter> GenerateIPFilters(IEnumerable<string> IPs, bool isExcluded = false)
        {
            var result = new List<SourceFilter>();
            foreach (var ip in IPs)
            {
                result.Add(new IPAddressFilter()
                {
                    AddressOrRange = ip,
                    IsExcluded=isExcluded
                });
            }
            return result;
        }

        /// <summary>
        /// Each enum field goes through its own converter. A model value with no mapping throws
        /// ArgumentOutOfRangeException, so the whole threshold fails instead of getting a default.
        /// </summary>
        private FilterRuleSettings.BandwidthThreshold ConvertToBandwidthThreshold(Models.BandwidthThreshold bandwidthThreshold)
        {
            return new FilterRuleSettings.BandwidthThreshold()
            {
                ThresholdValue = bandwidthThreshold.ThresholdValue,
                Direction = ConvertDirection(bandwidthThreshold.BandwidthDirection), 
                Units = ConvertUnits(bandwidthThreshold.MeasureUnit),
                Interval = ConvertTimeInterval(bandwidthThreshold.TimeScale)
            };
        }

        /// <summary>
        /// Time thresholds have no direction. The ConvertUnits overload chosen here is the one that
        /// takes Models.SurfTimeUnits, picked by the argument's type.
        /// </summary>
        private SurfTimeThreshold ConvertToSurfTimeThreshold(TimeThreshold timeThreshold)
        {
            return new SurfTimeThreshold()
            {
                ThresholdValue = timeThreshold.ThresholdValue, 
                Units = ConvertUnits(timeThreshold.MeasureUnit), 
                Interval = ConvertTimeInterval(timeThreshold.TimeScale)
            };
        }

        /// <summary>
        /// The query is lazy and reads value.ScheduleItems when it is enumerated, which
        /// GenerateScheduleFilters does at once through ToList. Each item's ActiveDays is copied
        /// into a new list, so the filter does not hold the model's own collection.
        /// </summary>
        private IEnumerable<SchedulerFilter> ConvertToRuleSchedules()
        {
            return value.ScheduleItems.Select(item => new SchedulerFilter()
            {
                TimeRange = new TimeInterval()
                {
                    Start = item.StartTime,
                    End = item.EndTime
                },
                Days = item.ActiveDays.ToList()
            });
        }

        /// <summary>
        /// Same mapping as ConvertToRuleSchedules, but it produces RemoteRulesSettings time
        /// intervals and schedule filters.
        /// </summary>
        private IEnumerable<RemoteRulesSettings.SchedulerFilter> ConvertToRemoteRuleSchedules()
        {
            return value.ScheduleItems.Select(item => new RemoteRulesSettings.SchedulerFilter()
            {
                TimeRange = new RemoteRulesSettings.TimeInterval()
                {
                    Start = item.StartTime,
                    End = item.EndTime
                },
                Days = item.ActiveDays.ToList()
            });
        }

        /// <summary>
        /// Maps the four model intervals one to one. Any other value, for example an undefined cast
        /// integer, throws.
        /// </summary>
        private FilterRuleSettings.TimeIntervalType ConvertTimeInterval(Models.TimeIntervalType timeIntervalType)
        {
            switch (timeIntervalType)
            {
                case Models.TimeIntervalType.Daily:
                    return FilterRuleSettings.TimeIntervalType.Daily;
                case Models.TimeIntervalType.Hourly:
                    return FilterRuleSettings.TimeIntervalType.Hourly;
                case Models.TimeIntervalType.Monthly:
                    return FilterRuleSettings.TimeIntervalType.Monthly;
                case Models.TimeIntervalType.Weekly:
                    return FilterRuleSettings.TimeIntervalType.Weekly;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only KB, MB and GB are mapped. Any other unit throws.
        /// </summary>
        private BandwithDataUnits ConvertUnits(BandwidthMeasureUnit bandwidthMeasureUnit)
        {
            switch (bandwidthMeasureUnit)
            {
                case BandwidthMeasureUnit.KB:
                    return BandwithDataUnits.KB;
                case BandwidthMeasureUnit.MB:
                    return BandwithDataUnits.MB;
                case BandwidthMeasureUnit.GB:
                    return BandwithDataUnits.GB;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only Minutes and Hours are mapped. Any other unit throws ArgumentOutOfRangeException.
        /// </summary>
        private FilterRuleSettings.SurfTimeUnits ConvertUnits(Models.SurfTimeUnits surfTimeMeasureUnit)
        {
            switch (surfTimeMeasureUnit)
            {
                case Models.SurfTimeUnits.Minutes:
                    return FilterRuleSettings.SurfTimeUnits.Minutes;
                case Models.SurfTimeUnits.Hours:
                    return FilterRuleSettings.SurfTimeUnits.Hours;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// AllBandwidth becomes InetDirection.All. Download and Upload map to the values of the
        /// same name.
        /// </summary>
        private InetDirection ConvertDirection(BandwidthDirection bandwidthDirection)
        {
            switch (bandwidthDirection)
            {
                case BandwidthDirection.AllBandwidth:
                    return InetDirection.All;
                case BandwidthDirection.Download:
                    return InetDirection.Download;
                case BandwidthDirection.Upload:
                    return InetDirection.Upload;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }




        /// <summary>
        /// Creates a new ApplicationsSettingsService on each call and looks up each name on its
        /// own. The result keeps input order, one entry per name, duplicates included.
        /// </summary>
        private IEnumerable<Application> ConvertApplications(IEnumerable<string> applicationNames)
        {
            var applicationSettings = new ApplicationsSettingsService();
            var result = new List<Application>();
            result.AddRange(applicationNames.Select(appName => ApplicationConverter.ToFilterModel(applicationSettings.GetApplicationByName(appName))));
            return result;
        }

        /// <summary>
        /// The category tree is fetched once, and then each requested name is searched across all
        /// groups. FirstOrDefault adds null for a name it cannot find, so the list always has one
        /// entry per input name. For example, ["A", "Unknown"] gives [categoryA, null].
        /// </summary>
        private IEnumerable<Category> ConvertWebCategories(IEnumerable<string> webCategories)
        {
            var client = new FilterRuleSettings.FilterRulesSettingsServiceClient();
            var list = new List<Category>();
            try
            {
                var webCategoryTypes = client.GetWebsiteContentCategories();
                foreach (var category in webCategories)
                {
                    list.Add(webCategoryTypes.SelectMany(cg => cg.Categories.Select(cat => cat).Where(c => c.Name == category)).FirstOrDefault());
                }
                return list;
            }
            catch (Exception)
            {
                // The client is aborted on any failure while fetching or matching, then the
                // exception is rethrown.
                client.Abort();
                throw;
            }
        }
        
        /// <summary>
        /// Lazy mapping, so AsRemote runs for each category only when the result is enumerated.
        /// Null entries from ConvertWebCategories are passed to AsRemote as they are.
        /// </summary>
        private IEnumerable<RemoteRulesSettings.Category> ConvertToRemoteWebCategories(IEnumerable<Category> webCategories)
        {
            return webCategories.Select(cat => RemoteRulesConverter.AsRemote(cat));
        }

        /// <summary>
        /// Overload for names: resolves them to local categories first, which calls the service at
        /// once, and then maps them to remote categories.
        /// </summary>
        private IEnumerable<RemoteRulesSettings.Category> ConvertToRemoteWebCategories(IEnumerable<string> webCategories)
        {
            var localCategories = ConvertWebCategories(webCategories);
            return ConvertToRemoteWebCategories(localCategories);
        }

        /// <summary>
        /// Predefined types are matched by Name. Output order follows the service's list, not the
        /// input, and names with no match are dropped without error.
        /// </summary>
        private List<SingleFileTypeFilter> ConvertFileTypes(IEnumerable<string> fileTypes)
        {
            var serviceClient = new FileTypeSettings.FileTypeSettingsServiceClient();
            var filters = new List<SingleFileTypeFilter>();
            try
            {
                var fileTypeSettingses = serviceClient.ListAvailablePredefinedFileTypes();
                filters.AddRange(fileTypeSettingses.Where(s => fileTypes.Contains(s.Name)).Select(d => new SingleFileTypeFilter
                {
                    FileTypeId = d.ID
                }));
                return filters;
            }
            catch (Exception)
            {
                serviceClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Categories are matched by Name against the service's CategoriesList, and each match adds
        /// one filter with its ID. As with file types, names that are not found are dropped without
        /// error.
        /// </summary>
        private List<FileTypeCategoryFilter> ConvertFileCategories(IEnumerable<string> fileTypeCategories)
        {
            var serviceClient = new FileTypeSettings.FileTypeSettingsServiceClient();
            var filters = new List<FileTypeCategoryFilter>();
            try
            {
                var fileCategories = serviceClient.GetScanningFileCategories();
                var fileTypeCategorySettingses = fileCategories.CategoriesList.Where(s => fileTypeCategories.Contains(s.Name));
                foreach (var fileTypeCategorySettingse in fileTypeCategorySettingses)
                {
                    filters.Add(new FileTypeCategoryFilter
                    {
                        FileTypeCategoryId = fileTypeCategorySettingse.ID
                    });
                }
                return filters;
            }
            catch (Exception)
            {
                // The client is aborted on failure, and the exception then propagates to the
                // caller.
                serviceClient.Abort();
                throw;
            }
        }


    }
}
