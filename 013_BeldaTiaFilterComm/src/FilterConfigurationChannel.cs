/*
 * Acts as the client side of the filter's configuration service. Each
 * IFilterConfigurationCommunicator call converts local data to the Thrift contract types and makes
 * one request on the generated Client through the base class's WithClient, over the pipe name
 * given to the base constructor. Value-returning calls convert the contract result back to local
 * types afterwards. SetRules merges the license-excepted rule, the default rules and the caller's
 * rules before converting them. The converters and the DefaultRules instance are fixed at
 * construction and reused by every call.
 */
using LicenseType = Contracts.LicenseType;
using static Contracts.ConfigurationsService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ThriftHelper;

namespace BeldaTia.FilterComm
{
    class FilterConfigurationChannel : ThriftCommunication<Client>,
                                       IFilterConfigurationCommunicator
    {
        private FilterRulesConverter convertor;
        private FilterFileTypesConverter fileTypesConverter;
        private ConfigurationsConverter configConverter;
        private DefaultRules defaultRules;
        private ILicenseExceptedRuleCheck licenseRuleChecker;

        private static readonly String FilterConfigurationPipeName = 
                                            "WebMonitor-Protector.Filter-Configurations-c8ad2e0e";

        public FilterConfigurationChannel(FilterRulesConverter rulesConvertor, DefaultRules defaultRules,
                                          ILicenseExceptedRuleCheck licenseRuleChecker)
            : base(FilterConfigurationPipeName)
        {
            // Replaces the base timeout with the value set aside for filter configuration calls.
            TimeOut = Constants.ThriftFilterConfigCommunicationTimeout;
            this.convertor = rulesConvertor;
            configConverter = new ConfigurationsConverter();
            fileTypesConverter = new FilterFileTypesConverter();
            this.defaultRules = defaultRules;
            this.licenseRuleChecker = licenseRuleChecker;
        }
        #region IFilterConfiguration
        
        /// <summary>
        /// Order matters in the merged list: the license-excepted rule (if any), then the default
        /// rules, then the caller's rules. For rules [A, L, B] where L is license-excepted, the
        /// centralizer receives L, the defaults, then A and B. L is removed from the caller's list
        /// by RuleInfo.Id so it is not added twice. The timestamp is passed through unchanged.
        /// </summary>
        public void SetRules(List<Rule> rules, Int64 rulesTimeStamp)
        {
            RulesCentralizer centralizer = new RulesCentralizer();
            Rule licenseExceptedRule = licenseRuleChecker.GetLicenseExceptedRule(rules);
            if (licenseExceptedRule != null)
            {
                centralizer.Add(Enumerable.Repeat(licenseExceptedRule, 1));
            }
            centralizer.Add(defaultRules.Rules);
            if (licenseExceptedRule != null)
            {
                centralizer.Add(rules.Where(rule => !rule.RuleInfo.Id.Equals(licenseExceptedRule.RuleInfo.Id)));
            }
            else
            {
                centralizer.Add(rules);
            }
            WithClient(client => {
                // Conversion runs inside the lambda, on the merged list rather than on the
                // caller's list.
                client.SetRules(convertor.ConvertRules(centralizer.RulesList), rulesTimeStamp);
            });
        }

        public void ReloadUserPages()
        {
            WithClient(client =>
            {
                client.ReloadUserPages();
            });
        }

        public void SetRoutingRules(List<RoutingRule> rules)
        {
            WithClient(client =>
            {
                client.SetRoutingRules(convertor.ConvertRules(rules));
            });
        }

        public void EnableGaldeRel(bool newState)
        {
            WithClient(client =>
            {
                client.EnableGaldeRel(newState);
            });
        }

        public void EnableAntiPhishing(bool newState)
        {
            WithClient(client =>
            {
                client.EnableAntiPhishing(newState);
            });
        }

        public void LoadEngine(EngineType engineType, string path)
        {
            WithClient(client =>
            {
                client.LoadEngine(EngineTypeConverter.ConvertEngineType(engineType), path);
            });
        }

        public bool IsEngineLoaded(EngineType engineType)
        {
            return WithClient(client =>
            {
                // The engine type is converted to the contract enum, and the client's
                // load-complete flag comes back as the WithClient result.
                return client.IsEngineLoadComplete(EngineTypeConverter.ConvertEngineType(engineType));
            });
        }

        public Int64 GetRulesTimeStamp()
        {
            return WithClient(client =>
            {
                return client.GetRulesStamp();
            });
        }

        public void ChangeAVEngineChannel(AntivirusEngine engine, String channelName)
        {
            WithClient(client =>
            {
                client.SetAVEngineChannelName(configConverter.Convert(engine), channelName);
            });
        }

        public void ToggleMimeSniffing(bool enable)
        {
            WithClient(client =>
            {
                client.ToggleMimeSniffing(enable);
            });
        }

        public void ToggleAnonymization(bool enable)
        {
            WithClient(client =>
            {
                client.ToggleAnonymization(enable);
            });
        }

        public void SetMimeTypes(IEnumerable<FileType> fileTypes, IEnumerable<FileType> customFileTypes)
        {
            // Both lists are converted before any request is made, with the flag true only for the
            // custom types. The custom types come first in the single list that is sent, followed
            // by the standard ones.
            var convertedFileTypes = fileTypesConverter.ConvertFileTypes(fileTypes, false);
            var convertedCustomFileTypes = fileTypesConverter.ConvertFileTypes(customFileTypes, true);

            WithClient(client =>
            {
                client.SetMimeTypes(convertedCustomFileTypes.Concat(convertedFileTypes).ToList());
            });
        }

        public LicensingInformation SetLicense(BeldaTiaVersionType versionType, string key)
        {
            // Only NONE and TRIAL map to LicenseType.Trial; every other version type is sent as
            // Full.
            var type = versionType == BeldaTiaVersionType.NONE ||
                       versionType == BeldaTiaVersionType.TRIAL ?
                            LicenseType.Trial : LicenseType.Full;
            var result = WithClient(client =>
            {
                return client.SetLicense(type, key);
            });
            // The contract object from the client is converted back into LicensingInformation
            // after the request.
            return ContractsConverter.LicenseInformationConverter.Convert(result);
        }

        public LicensingInformation GetLicenseInformation()
        {
            var result = WithClient(client =>
            {
                return client.GetLicenseInformation();
            });
            return ContractsConverter.LicenseInformationConverter.Convert(result);
        }

        public void SetApplicationsList(IEnumerable<Application> applications)
        {
            // Conversion happens once, before the request. ToList materializes the converted
            // sequence inside the lambda.
            var convertedApps = ApplicationsConverter.ConvertApplications(applications);

            WithClient(client =>
            {
                client.SetApplicationsList(convertedApps.ToList());
            });
        }

        public CategoryData GetCategory(String url)
        {
            var catData = WithClient(client =>
            {
                return client.GetCategory(url);
            });
            // The raw contract category data returned by the client is converted to CategoryData
            // only after the request completes.
            return ContractsConverter.CategoryDataConverter.ConvertCategoryData(catData);
        }

        public void SetHttpsSettings(bool isHttpsWarningEnabled)
        {
            // The resend interval comes from application settings and is sent in whole minutes.
            // The int cast truncates, so 90 seconds (1.5 minutes) is sent as 1, and anything under
            // a minute is sent as 0.
            var resendInterval = Properties.Settings.Default.HttpsWarningResendInterval;
            WithClient(client =>
            {
                client.SetHttpsWarningPageSettings(isHttpsWarningEnabled, (int)resendInterval.TotalMinutes);
            });
        }

        public void SetBrowsersUserAgents(UserAgentsSettings settings)
        {
            WithClient(client =>
            {
                // Only the UserAgents member of the settings is forwarded, and it is passed
                // without conversion.
                client.SetBrowsersUserAgents(settings.UserAgents);
            });
        }

        public void ToggleBrowsersDownloadStatusWindow(bool enabled)
        {
            WithClient(client => {
                client.ToggleBrowsersDownloadWindow(enabled);
            });
        }

        #endregion

    }
}
