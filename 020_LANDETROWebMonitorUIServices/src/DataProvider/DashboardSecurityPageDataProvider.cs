/*
 * Builds the security dashboard's data from the data layer service: record counts, the summary
 * nuggets with their charts, per-entity or per-virus statistics, and a total of security hits.
 * Every public method turns the UI Filter into a DataFilter limited to ActionType.AllBlocked. Each
 * one then opens its own DataLayerServiceClient, makes its calls and closes it. On any exception
 * the client is aborted and the exception rethrown, so no client outlives a call.
 * GetSecurityStatistics chooses between the virus path and the entity path by filter type, and the
 * nugget averages come from the base class's CalculateAverage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.Dal;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Extensions;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Common.Attributes;
using LANDETRO.WebMonitor.UI.Common.Extensions;
using ActionType = LANDETRO.WebMonitor.UI.Services.Dal.ActionType;
using BasicPolicyType = LANDETRO.WebMonitor.UI.Services.Dal.BasicPolicyType;
using ChartData = LANDETRO.WebMonitor.UI.Services.Models.ChartData;
using PolicyType = LANDETRO.WebMonitor.UI.Services.Dal.PolicyType;
using StatisticInfo = LANDETRO.WebMonitor.UI.Services.Dal.StatisticInfo;

namespace LANDETRO.WebMonitor.UI.Services.DataProvider
{
    public class DashboardSecurityPageDataProvider : DataProviderBase
    {

        /// <summary>
        /// Returns the number of blocked security records for the filter. An EventLog filter counts
        /// hits through GetHitsCount; any other type counts items of the entity type mapped from
        /// filter.Type.
        /// </summary>
        [Profile]
        public virtual int GetCount(Filter filter)
        {
            var client = new DataLayerServiceClient();
            try
            {
                int result = 0;

                var dataFilter = new DataFilter().FromFilter(filter).With(ActionType.AllBlocked);
                // Only this method narrows the data filter to the Security policy type; the
                // nugget, total and statistics calls send it without that restriction.
                dataFilter.Include.PolicyType = PolicyType.Security;

                client.Open();
                if (filter.Type == FilterType.EventLog)
                {
                    result = client.GetHitsCount(dataFilter);
                }
                else 
                {
                    result = client.GetCount(filter.Type.ToEntityType(), dataFilter);
                }
                client.Close();

                return result;
            }
            catch
            {
                client.Abort(); 
                throw;
            }
        }

        /// <summary>
        /// Fetches three security counts on one open client: infected files from ScanEngines,
        /// malicious sites from GaldeRel and phishing from Antiphishing. It also gets the top virus
        /// name and, when the range and scale allow it, a chart series for each count.
        /// </summary>
        [Profile]
        public virtual SecurityNuggets GetSecurityNuggets(Filter filter)
        {
            var client = new DataLayerServiceClient();
            try
            {
                var nuggets = new SecurityNuggets();

                var dataFilter = new DataFilter().FromFilter(filter).With(ActionType.AllBlocked);

                client.Open();
                int infectedFiles = client.CalculateSecurityCount(BasicPolicyType.ScanEngines, dataFilter);
                int maliciosSites = client.CalculateSecurityCount(BasicPolicyType.GaldeRel, dataFilter);
                int phishingSites = client.CalculateSecurityCount(BasicPolicyType.Antiphishing, dataFilter);
                // The name is read straight from the returned entity, so a result without an
                // entity throws and ends in the catch block.
                string topVirus = client.GetTopEntity(EntityType.Virus, dataFilter).Entity.Name;

                nuggets = ComputeSecurityNuggets(filter, maliciosSites, phishingSites, infectedFiles, topVirus);

                // Charts are skipped when the scale is too fine for the range: more than one day
                // at Hour scale, or more than 365 days at Day scale. A 7-day range at Hour scale
                // yields empty charts, while the same range at Day scale fetches all three.
                // Exactly one day at Hour scale still fetches, because the test is strictly
                // greater.
                if (!(filter.DateRange.TimeSpan.TotalDays > 1 && filter.TimeScale == TimeScale.Hour)
                    && !(filter.DateRange.TimeSpan.TotalDays > 365 && TimeScale.Day == filter.TimeScale))
                {
                    var infectedFilesChartData = client.GetSecurityChartData(dataFilter, BasicPolicyType.ScanEngines, filter.TimeScale.ToTimeScaleType());
                    var maliciosSitesChartData = client.GetSecurityChartData(dataFilter, BasicPolicyType.GaldeRel, filter.TimeScale.ToTimeScaleType());
                    var phishingSitesChartData = client.GetSecurityChartData(dataFilter, BasicPolicyType.Antiphishing, filter.TimeScale.ToTimeScaleType());

                    // Each raw series goes through the base class's GetChartData together with the
                    // filter's date range and time scale.
                    nuggets.InfectedFilesChartData = GetChartData(infectedFilesChartData, filter.DateRange, filter.TimeScale);
                    nuggets.MaliciosSitesChartData = GetChartData(maliciosSitesChartData, filter.DateRange, filter.TimeScale);
                    nuggets.PhishingSitesChartData = GetChartData(phishingSitesChartData, filter.DateRange, filter.TimeScale);
                }
                else
                {
                    // A single list instance backs all three chart properties, so anything added
                    // through one of them shows up in all three.
                    var emptyList = new List<ChartData>();
                    nuggets.InfectedFilesChartData = emptyList;
                    nuggets.MaliciosSitesChartData = emptyList;
                    nuggets.PhishingSitesChartData = emptyList;
                }

                client.Close();

                return nuggets;
            }
            catch
            {
                client.Abort(); 
                throw;
            }
        }

        /// <summary>
        /// A Viruses filter uses the dedicated virus statistics query; every other filter type goes
        /// through the entity statistics query.
        /// </summary>
        [Profile]
        public virtual IEnumerable<SecurityStatistic> GetSecurityStatistics(Filter filter)
        {
            if (filter.Type == FilterType.Viruses)
            {
                return GetSecurityStatisticsForViruses(filter);
            }
            else 
            {
                return GetSecurityStatisticsForEntities(filter);
            }
        }

        /// <summary>
        /// Adds the blocked ScanEngines count and, unless the filter type is Viruses, the GaldeRel
        /// and Antiphishing counts, summing the int results in a long. With counts of 5, 7 and 2, a
        /// Viruses filter returns 5 and any other type returns 14.
        /// </summary>
        [Profile]
        public virtual long GetTotalSecurityHits(Filter filter)
        {
            var client = new DataLayerServiceClient();
            try
            {
                var dataFilter = new DataFilter().FromFilter(filter).With(ActionType.AllBlocked);

                long totalViolations = 0;

                client.Open();
                totalViolations += client.CalculateSecurityCount(BasicPolicyType.ScanEngines, dataFilter);
                if (filter.Type != FilterType.Viruses)
                {
                    totalViolations += client.CalculateSecurityCount(BasicPolicyType.GaldeRel, dataFilter);
                    totalViolations += client.CalculateSecurityCount(BasicPolicyType.Antiphishing, dataFilter);
                }
                client.Close();

                return totalViolations;
            }
            catch
            {
                client.Abort();
                throw;
            }   
        }

        private IEnumerable<SecurityStatistic> GetSecurityStatisticsForEntities(Filter filter)
        {
            var client = new DataLayerServiceClient();
            try
            {
                var dataFilter = new DataFilter().FromFilter(filter, ActionType.AllBlocked);
                
                client.Open();
                // Paging and sort settings are converted to their data-layer forms, so the service
                // returns only the requested page in the requested order.
                var entitiesStatistics = client.GetEntitiesStatistics(
                    filter.Type.ToEntityType(),
                    StatisticInfo.Security,
                    dataFilter,
                    filter.PageInfo.ToDalPageInfo(),
                    new SortInfo { SortColumn = filter.SortColumn.ToSortColumn(), SortDirection = filter.SortOrder.ToSortOrder() });
                client.Close();

                // A null or empty result gives an empty sequence, never null.
                if(entitiesStatistics.IsNullOrEmpty())
                {
                    return Enumerable.Empty<SecurityStatistic>();
                }

                // The projection is lazy. It runs when the caller enumerates, after the client is
                // closed, and it reads filter.Type at that time.
                return entitiesStatistics.Select(s => 
                    {
                        var stats = new SecurityStatistic()
                        {
                            Id = s.Data.Id,
                            Name = s.Data.Name
                        };
                        
                        // Policy rows carry hit and user counts. Every other entity type carries
                        // the blocked total plus its infected, malicious and phishing breakdown,
                        // and leaves Users unset.
                        if (filter.Type == FilterType.Policies)
                        {
                            stats.Breached = s.Security.Policy.HitsCount;
                            stats.Users = s.Security.Policy.UsersCount;
                        } 
                        else
                        {
                            stats.Breached = s.Security.Entity.BlockedSecurityCount;
                            stats.Infected = s.Security.Entity.InfectedCount;
                            stats.Malicious = s.Security.Entity.MaliciousCount;
                            stats.Phishing = s.Security.Entity.PhishingCount;
                        }

                        return stats;
                    });
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        private IEnumerable<SecurityStatistic> GetSecurityStatisticsForViruses(Filter filter)
        {
            var client = new DataLayerServiceClient();
            try
            {
                var dataFilter = new DataFilter().FromFilter(filter, ActionType.AllBlocked);

                client.Open();
                var virusStats = client.GetVirusStatistics(
                    dataFilter,
                    filter.PageInfo.ToDalPageInfo(),
                    new SortInfo { SortColumn = filter.SortColumn.ToSortColumn(), SortDirection = filter.SortOrder.ToSortOrder() });
                client.Close();

                if (virusStats.IsNullOrEmpty())
                {
                    return Enumerable.Empty<SecurityStatistic>();
                }

                // Virus rows fill only Id, Name, Breached and Users; the infected, malicious and
                // phishing fields keep their defaults.
                return virusStats.Select(s => new SecurityStatistic()
                    {
                        Id = s.ID,
                        Name = s.Name,
                        Breached = s.HitsCount,
                        Users = s.UserCount
                    });
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Packs the counts and the top virus name into a new SecurityNuggets, pairing each count
        /// with CalculateAverage over the same filter. The caller fills in the chart lists
        /// afterward.
        /// </summary>
        private SecurityNuggets ComputeSecurityNuggets(Filter filter, int maliciosSites, int phishingSites, int infectedFiles, string topVirus)
        {
            return new SecurityNuggets()
            {
                MaliciosSites = maliciosSites,
                MaliciosSitesAverage = CalculateAverage(maliciosSites, filter),
                PhishingSites = phishingSites,
                PhishingSitesAverage = CalculateAverage(phishingSites, filter),
                InfectedFiles = infectedFiles,
                InfectedFilesAverage = CalculateAverage(infectedFiles, filter),
                TopVirus = topVirus
            };
        }
    }
}
