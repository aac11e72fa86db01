/*
 * Fetches dashboard figures from a remote service client and copies them into the UI model
 * classes. Every public method follows the same sequence: create a new JustInTimeServiceClient,
 * open it, make one service call, close it, then map the reply. No client or other state is shared
 * between methods or between calls. If any step throws, including Open or Close, the catch block
 * aborts that client and rethrows the original exception, so callers see the service error
 * unchanged. The criteria and metric enums go through the ToServiceTopCriteria and
 * ToServiceTopMetric extension methods before they reach the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Common.Attributes;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.JustInTime;
using Models = LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services
{
    [Profile]
    public class JustInTimeService
    {
        /// <summary>
        /// Name value that GetLicensedUsers treats as marking an entry identified only by its IP
        /// address; the string comparison there is ordinal and case-sensitive.
        /// </summary>
        private const string UnauthenticatedUserString = "UNAUTHENTICATED_USER";

        /// <summary>
        /// Gets data for the Bandwidth summary section.
        /// </summary>
        public Models.BandwidthData GetBandwidthData()
        {
            // A new client is created on each call and is not reused after it is closed or
            // aborted.
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                BandwidthDataInfo result = client.GetBandwidthDataInfo();
                // Closed before mapping, so the connection is released as soon as the reply is in
                // hand; the mapping below only reads the reply already received.
                client.Close();

                // Field-by-field copy: the unit suffixes (bytes, milliseconds) are dropped from
                // the model property names, but the values pass through unchanged.
                return new Models.BandwidthData
                {
                    TotalDownload = result.TotalDownloadInBytes,
                    TotalUpload = result.TotalUploadInBytes,
                    DownloadThroughput = result.DownloadThroughputInBytes,
                    UploadThroughput = result.UploadThroughputInBytes,
                    LatencyValue = result.LatencyInMilliseconds,
                    TimeStamp = result.TimeStamp
                };
            }
            catch
            {
                // Releases the client on every failure path, including a failure inside Open or
                // Close itself.
                client.Abort();

                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }


        /// <summary>
        /// Gets data for the Web Sessions summary section.
        /// </summary>
        public Models.WebSessionsData GetWebSessionsData()
        {
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                WebSessionsCount result = client.GetWebSessionsCount();
                client.Close();

                // The peak time is taken from the reply's single TimeStamp field.
                return new Models.WebSessionsData
                {
                    CurrentWebSessions = result.Current,
                    PeakWebSessions = result.Peak,
                    TotalWebSessions = result.Total,
                    PeakWebSessionsTimeStamp = result.TimeStamp
                };
            }
            catch
            {
                client.Abort();

                throw;
            }
        }


        /// <summary>
        /// Gets data for the Web Security Status summary section.
        /// </summary>
        public Models.WebSecurityStatus GetWebSecurityStatus()
        {
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                SecurityStatus result = client.GetWebSecurityStatus();
                client.Close();

                return new Models.WebSecurityStatus
                {
                    TotalPhishAttempts = result.TotalPhishAttempts,
                    TotalThreatAttempts = result.TotalThreatAttempts,
                    TotalInfectionAttempts = result.TotalInfectionAttempts
                };
            }
            catch
            {
                client.Abort();

                throw;
            }
        }


        /// <summary>
        /// Gets data for the Overview summary section.
        /// </summary>
        public Models.OverviewData GetOverviewData()
        {
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                // The overview model holds only this one count.
                long totalMonitoredUsers = client.GetMonitoredUsers();
                client.Close();

                return new Models.OverviewData
                {
                    TotalMonitoredUsers = totalMonitoredUsers
                };
            }
            catch
            {
                client.Abort();

                throw;
            }
        }


        /// <summary>
        /// Gets the "top entities" for the specified criteria from the specified metric.
        /// "Top entities" are the ones who have the maximum value for the metric among all other entities.
        /// </summary>
        /// <param name="topCriteria">Criteria of the "top entities" that will be retrieved.</param>
        /// <param name="topMetric">Metric under which the "top" will be computed.</param>
        /// <returns>A <see cref="IEnumerable{TopEntity}"/> sequence.</returns>
        public IEnumerable<Models.TopEntity> GetTopEntities(Models.TopCriteria topCriteria, Models.TopMetric topMetric)
        {
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                // Both enums are converted inside the try block, so an exception from a converter
                // also takes the Abort path.
                TopInfo serviceTop = client.GetTop(topCriteria.ToServiceTopCriteria(), topMetric.ToServiceTopMetric());
                client.Close();

                // A null reply yields an empty list rather than null, so callers can enumerate the
                // result in that case without a null check.
                if (serviceTop == null)
                {
                    return new List<Models.TopEntity>();
                }

                // Select is deferred: each TopEntity is created only when the caller enumerates,
                // after the client is closed, and each enumeration builds new objects.
                return serviceTop.TopEntities.Select(
                    serviceEntity => new Models.TopEntity
                    {
                        Name = serviceEntity.Name,
                        Value = serviceEntity.Value
                    });
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Gets all licensed users and ips
        /// </summary>
        public IEnumerable<Models.ExtendedSettingsUserEntity> GetLicensedUsers()
        {
            // The list forces the mapping to run here, inside the try block, unlike the deferred
            // sequences that GetTopEntities and GetTopBlockingRules return.
            var returnPrincipals = new List<Models.ExtendedSettingsUserEntity>();
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                var principals = client.GetLicensedUsers();
                client.Close();

                // Each item's Name decides its kind. An item named UNAUTHENTICATED_USER becomes an
                // IPAddress entity whose Value is its IpAddress. An item named Admins becomes a
                // UserOrGroup entity whose Value is Admins. TimeStamp is copied either way.
                returnPrincipals.AddRange(principals.Select(item => new Models.ExtendedSettingsUserEntity()
                {
                    EntityType = item.Name.Equals(UnauthenticatedUserString) ? Models.UserType.IPAddress : Models.UserType.UserOrGroup,
                    Value = item.Name.Equals(UnauthenticatedUserString) ? item.IpAddress : item.Name,
                    TimeStamp = item.TimeStamp
                }));

                return returnPrincipals;
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Gets top blocking rules
        /// </summary>
        public IEnumerable<Models.FilterRuleEntityData> GetTopBlockingRules()
        {
            var client = new JustInTimeServiceClient();
            try
            {
                client.Open();
                var principals = client.GetTopBlockingRules();
                client.Close();

                // Deferred like GetTopEntities: each rule's name, hit count, active-since time and
                // enabled flag are copied when the sequence is enumerated.
                return principals.Rules.Select(r => new Models.FilterRuleEntityData()
                {
                    Name = r.Name,
                    Hits = r.Hits,
                    ActiveSince = r.ActiveSince,
                    IsEnabled = r.IsEnabled
                });
            }
            catch
            {
                client.Abort();
                throw;
            }
        }
    }
}
