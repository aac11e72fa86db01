using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// The filter configuration communicator handles the communication
    /// with the proxies so that they can retrieve the information needed
    /// to filter all the web traffic.
    /// </summary>
    public interface IFilterConfigurationCommunicator : IDisposable
    {	
	    /// <summary>
	    /// Open the communication channel to the filter driver.
	    /// </summary>
	    void OpenCommunicationChannel();

        /// <summary>
        /// Store the rules for the filter driver.
        /// </summary>
        void SetRules(List<Rule> rules, long rulesTimeStamp);

        /// <summary>
        /// Routing rules are sent without a timestamp, unlike SetRules.
        /// </summary>
        void SetRoutingRules(List<RoutingRule> rules);

        /// <summary>
        /// Get the rules timestamp
        /// </summary>
        long GetRulesTimeStamp();

        /// <summary>
        /// Enable/Disable GaldeRel.
        /// </summary>
        void EnableGaldeRel(bool newState);

        /// <summary>
        /// Enable/Disable Phishing.
        /// </summary>
        void EnableAntiPhishing(bool newState);

        /// <summary>
        /// Load the scanning engines
        /// </summary>
        /// <param name="engineType">Type of engine to load</param>
        /// <param name="path">Path to engine dlls</param>
        void LoadEngine(EngineType engineType, string path);

	    /// <summary>
	    /// Tell the callers whether a given engine has been loaded.
	    /// </summary>
	    bool IsEngineLoaded(EngineType engineType);

        /// <summary>
        /// Change the Antivirus engine communication channel
        /// </summary>
        /// <param name="engine">Engine Type</param>
        /// <param name="channelName">Channel Name</param>
        void ChangeAVEngineChannel(AntivirusEngine engine, string channelName);

	    /// <summary>
	    /// Set the mime types and the unknown file action in the filter
	    /// </summary>
	    void SetMimeTypes(IEnumerable<FileType> fileTypes, IEnumerable<FileType> customFileTypes);

        /// <summary>
        /// Set all data needed for application control.
        /// </summary>
        void SetApplicationsList(IEnumerable<Application> applications);

        /// <summary>
        /// Set all the data needed for https warning display
        /// </summary>
        /// <param name="displayHttpsWarning">Whether https warning should be displayed</param>
        void SetHttpsSettings(bool displayHttpsWarning);

        /// <summary>
        /// Enable/Disable MIME sniffing
        /// </summary>
        /// <param name="enable">Whether sniffing should be turned on or off</param>
        void ToggleMimeSniffing(bool enable);

        /// <summary>
        /// Toggles anonymization
        /// </summary>
        /// <param name="enable">whether to turn anonymization on or off</param>
        void ToggleAnonymization(bool enable);

        /// <summary>
        /// Reloads and updates the user pages. Active user sessions will not be disabled
        /// </summary>
        void ReloadUserPages();

        /// <summary>
        /// Toggles browsers download status window
        /// </summary>
        /// <param name="enabled">Whether to turn it on or off</param>
        void ToggleBrowsersDownloadStatusWindow(bool enabled);

        /// <summary>
        /// Store the browsers user agents
        /// </summary>
        /// <param name="userAgents">Given user agents</param>
        void SetBrowsersUserAgents(UserAgentsSettings userAgents);

        /// <summary>
        /// Set a full or light license
        /// </summary>
        /// <param name="versionType">Full or Light</param>
        /// <param name="key">License key</param>
        /// <returns>New licensing information based on the current settings</returns>
        LicensingInformation SetLicense(BeldaTiaVersionType versionType, string key);

        /// <summary>
        /// Get the license information
        /// </summary>
        /// <returns>Licensing information</returns>
        LicensingInformation GetLicenseInformation();

        /// <summary>
        /// Gets the category for a given url
        /// </summary>
        /// <param name="url">Url to look up</param>
        /// <returns>Category data</returns>
        CategoryData GetCategory(string url);
    }
}
