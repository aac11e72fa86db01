/*
 * Translates logging settings between the UI model and two service clients: the logging-settings
 * service holds the status and the excluded and full-URL lists, and the general-settings service
 * holds both retention periods. Reading opens both clients, copies each list with null replaced by
 * an empty sequence, maps the status enum and closes the clients before returning. Writing sends
 * the retention values first, then looks up each entity name's type through NetworkService and
 * sends the combined logging options. The private switch methods map enum values one to one and
 * throw ArgumentOutOfRangeException for any value they do not list.
 */
using System;
using System.Linq;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class LoggingSettingsService
    {
        public LoggingOptions GetLoggingSettings()
        {
            var adminClient = new LoggingSettings.LoggingSettingsServiceClient();
            var globalClient = new GeneralSettings.GeneralSettingsServiceClient();            

            try
            {
                LoggingSettings.LoggingOptions loggingOptions = adminClient.GetLoggingSettings();                                          

                var result = new LoggingOptions
                {
                    Status = ConvertLoggingStatus(loggingOptions.Status),
                    ExcludedDomains = (loggingOptions.ExcludedDomains ?? Enumerable.Empty<string>()).ToList(),
                    ExcludedCategories = (loggingOptions.ExcludedCategories ?? Enumerable.Empty<string>()).ToList(),
                    ExcludedEntities = (loggingOptions.ExcludedEntities ?? Enumerable.Empty<LoggingSettings.LoggingEntity>()).Select(e => e.Name),
                    FullUrlDomains = (loggingOptions.FullUrlDomains ?? Enumerable.Empty<string>()).ToList(),
                    FullUrlCategories = (loggingOptions.FullUrlCategories ?? Enumerable.Empty<string>()).ToList(),
                    FullUrlEntities = (loggingOptions.FullUrlEntities ?? Enumerable.Empty<LoggingSettings.LoggingEntity>()).Select(e => e.Name),
                    RetentionDays = globalClient.GetDataRetention(),
                    DetailedRetentionDays = globalClient.GetDetailedDataRetention()
                };

                // The clients are closed only on the success path, after every value has been
                // read.
                adminClient.Close();
                globalClient.Close();

                return result;
            }
            catch
            {
                // After a failure the channel is aborted instead of closed, and the original
                // exception is rethrown to the caller.
                adminClient.Abort();

                throw;
            }
        }

        public void UpdateLoggingSettings(LoggingOptions loggingOptions)
        {
            var adminClient = new LoggingSettings.LoggingSettingsServiceClient();
            var globalClient = new GeneralSettings.GeneralSettingsServiceClient();

            try
            {
                // Retention goes out before the logging options, so if a later step throws, the
                // retention changes stay applied.
                globalClient.SetDataRetention(loggingOptions.RetentionDays);
                globalClient.SetDetailedDataRetention(loggingOptions.DetailedRetentionDays);

                // One NetworkService instance serves the type lookup for every name in both entity
                // lists.
                var networkService = new NetworkService();

                var adminLoggingOptions = new LoggingSettings.LoggingOptions
                {
                    Status = ConvertLoggingStatus(loggingOptions.Status),
                    ExcludedDomains = (loggingOptions.ExcludedDomains ?? Enumerable.Empty<string>()).ToList(),
                    ExcludedCategories = (loggingOptions.ExcludedCategories ?? Enumerable.Empty<string>()).ToList(),
                    ExcludedEntities = (loggingOptions.ExcludedEntities ?? Enumerable.Empty<string>()).Select(e => new LoggingSettings.LoggingEntity { LoggingEntityType = ConvertLoggingEntityType(networkService.GetPolicyUserType(e, false)), Name = e }).ToList(),
                    FullUrlDomains = (loggingOptions.FullUrlDomains ?? Enumerable.Empty<string>()).ToList(),
                    FullUrlCategories = (loggingOptions.FullUrlCategories ?? Enumerable.Empty<string>()).ToList(),
                    FullUrlEntities = (loggingOptions.FullUrlEntities ?? Enumerable.Empty<string>()).Select(e => new LoggingSettings.LoggingEntity { LoggingEntityType = ConvertLoggingEntityType(networkService.GetPolicyUserType(e, false)), Name = e }).ToList()
                };
                
                adminClient.UpdateLoggingSettings(adminLoggingOptions);

                adminClient.Close();
                globalClient.Close();
            }
            catch
            {
                // Both channels are aborted here, not closed, before the exception is rethrown.
                adminClient.Abort();
                globalClient.Abort();

                throw;
            }
        }
        /// <summary>
        /// Maps the service status to the UI status. The reverse overload below is chosen by
        /// parameter type.
        /// </summary>
        private LoggingStatus ConvertLoggingStatus(LoggingSettings.LoggingStatus status)
        {
            switch (status)
            {
                case LoggingSettings.LoggingStatus.Enabled:
                    return LoggingStatus.Enabled;
                case LoggingSettings.LoggingStatus.Disabled:
                    return LoggingStatus.Disabled;
                case LoggingSettings.LoggingStatus.Custom:
                    return LoggingStatus.Custom;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Mirror of the overload above, mapping a UI status back to the service enum for
        /// UpdateLoggingSettings.
        /// </summary>
        private LoggingSettings.LoggingStatus ConvertLoggingStatus(LoggingStatus status)
        {
            switch (status)
            {
                case LoggingStatus.Enabled:
                    return LoggingSettings.LoggingStatus.Enabled;
                case LoggingStatus.Disabled:
                    return LoggingSettings.LoggingStatus.Disabled;
                case LoggingStatus.Custom:
                    return LoggingSettings.LoggingStatus.Custom;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }        
        /// <summary>
        /// Maps four policy user types to logging entity types. Ip and IpRange become IP and
        /// IPRange, and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private LoggingSettings.LoggingEntityType ConvertLoggingEntityType(PolicyUserType policyUserType)
        {
            switch (policyUserType)
            {
                case PolicyUserType.User:
                    return LoggingSettings.LoggingEntityType.User;
                case PolicyUserType.Group:
                    return LoggingSettings.LoggingEntityType.Group;
                case PolicyUserType.Ip:
                    return LoggingSettings.LoggingEntityType.IP;
                case PolicyUserType.IpRange:
                    return LoggingSettings.LoggingEntityType.IPRange;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
