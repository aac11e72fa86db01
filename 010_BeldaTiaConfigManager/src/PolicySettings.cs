using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.Diagnostics;
using BeldaTia.ConfigManager.Utilities;
using System.Security.Cryptography;
using System.IO;
using BeldaTia.ConfigManager;
using System.Data.SQLite;
using System.Data;


namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Policy Settings Control Library which implements <see cref="IPolicySettings"/> Interface 
    /// </summary>
    [Export(typeof(IPolicySettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PolicySettings : IPolicySettings
    {
        #region DomainFilter Policy

        /// <summary>
        /// Gets the whitelist policy data.
        /// </summary>
        /// <returns></returns>
        public WhitelistPolicyData GetWhitelistPolicy()
        {
            return WhitelistPolicy.GetPolicyData();
        }

        /// <summary>
        /// Updates the whitelist policy data.
        /// </summary>
        /// <param name="policy"></param>
        /// <returns></returns>
        public bool UpdateWhitelistPolicy(WhitelistPolicyData policy)
        {
            return WhitelistPolicy.UpdatePolicyData(policy);
        }

        /// <summary>
        /// Gets the blacklist policy data.
        /// </summary>      
        /// <returns></returns>
        public BlacklistPolicyData GetBlacklistPolicy()
        {
            return BlacklistPolicy.GetPolicyData();
        }

        /// <summary>
        /// Updates the blacklist policy data.
        /// </summary>
        /// <param name="policy"></param>
        /// <returns></returns>
        public bool UpdateBlacklistPolicy(BlacklistPolicyData policy)
        {
            return BlacklistPolicy.UpdatePolicyData(policy);
        }
        #endregion DomainFilter Policy

        #region Policies Order, Status

        /// <summary>
        /// Returns the list of Policy-Setting information <see cref="PolicySettingsInformation"/> for a particular Policy type.
        /// </summary>
        /// <param name="type">Type of the policy - Eg. WebBrowsingControl, WebFilteringControl, IMControl etc.</param>
        /// <returns>list of policy-settings-informations</returns>
        public IEnumerable<PolicySettingsInformation> GetPolicies(PolicySettingType type)
        {
            // Each call builds a new handler object, so no per-type state survives between calls.
            // Enum values without a case, including integers cast to PolicySettingType, throw
            // ArgumentOutOfRangeException.
            switch (type)
            {
                case PolicySettingType.WebBrowsingControl:
                    return new WebBrowsingPolicies().GetPolicies();


                case PolicySettingType.WebFilteringControl:
                    return new WebFilteringPolicies().GetPolicies();


                case PolicySettingType.IMControl:
                    return new IMPolicies().GetPolicies();


                case PolicySettingType.StreamingMediaControl:
                    return new StreamingMediaPolicies().GetPolicies();


                case PolicySettingType.DownloadControl:
                    return new DownloadControlPolicies().GetPolicies();


                case PolicySettingType.SecurityControl:
                    return new SecurityPolicies().GetPolicies();

                case PolicySettingType.RemoteFilteringControl:
                    return new RemoteFilteringPolicies().GetPolicies();



                default:
                    throw new ArgumentOutOfRangeException("Invalid PolicySettingType - " + type);
            }
        }

        /// <summary>
        /// Removes a Policy permanently
        /// </summary>
        /// <param name="type">Type of the policy - Eg. WebBrowsingControl, WebFilteringControl, IMControl etc.</param>
        /// <param name="id">ID of the policy to be removed.</param>
        /// <returns>true if remove was successful; false otherwise</returns>
        public bool RemovePolicy(PolicySettingType type, Guid id)
        {
            switch (type)
            {
                case PolicySettingType.WebBrowsingControl:
                    return new WebBrowsingPolicies().RemovePolicy(id);


                case PolicySettingType.WebFilteringControl:
                    return new WebFilteringPolicies().RemovePolicy(id);


                case PolicySettingType.IMControl:
                    return new IMPolicies().RemovePolicy(id);


                case PolicySettingType.StreamingMediaControl:
                    return new StreamingMediaPolicies().RemovePolicy(id);


                case PolicySettingType.DownloadControl:
                    return new DownloadControlPolicies().RemovePolicy(id);


                case PolicySettingType.SecurityControl:
                    return new SecurityPolicies().RemovePolicy(id);

                case PolicySettingType.RemoteFilteringControl:
                    // The lock is held across both the write and the cache reset. This stops
                    // GetRemoteFilteringPolicyVersionAndData from loading old data during the
                    // change and storing it after the reset. If RemovePolicy throws, the cache is
                    // not cleared. Only this policy type has a cache to reset.
                    lock (remoteFilteringPolicyVersionAndDataSyncObj)
                    {
                        var result = new RemoteFilteringPolicies().RemovePolicy(id);
                        
                        //Remoting Filtering Policy version will get reset once Policy Data is changed
                        remoteFilteringPolicyVersionAndData = null;

                        return result;
                    }

                default:
                    throw new ArgumentOutOfRangeException("Invalid PolicySettingType - " + type);
            }
        }

        /// <summary>
        /// Updates the reorder status of policies.
        /// </summary>
        /// <param name="type">Type of the policy - Eg. WebBrowsingControl, WebFilteringControl, IMControl etc.</param>
        /// <param name="list">new list of <see cref="PolicySettingsInformation"/> to be updated</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool ReorderPolicies(PolicySettingType type, IEnumerable<PolicySettingsInformation> list)
        {
            switch (type)
            {
                case PolicySettingType.WebBrowsingControl:
                    return new WebBrowsingPolicies().ReorderPolicies(list);

                case PolicySettingType.WebFilteringControl:
                    return new WebFilteringPolicies().ReorderPolicies(list);


                case PolicySettingType.IMControl:
                    return new IMPolicies().ReorderPolicies(list);


                case PolicySettingType.StreamingMediaControl:
                    return new StreamingMediaPolicies().ReorderPolicies(list);


                case PolicySettingType.DownloadControl:
                    return new DownloadControlPolicies().ReorderPolicies(list);


                case PolicySettingType.SecurityControl:
                    return new SecurityPolicies().ReorderPolicies(list);

                case PolicySettingType.RemoteFilteringControl:
                    lock (remoteFilteringPolicyVersionAndDataSyncObj)
                    {
                        // Same lock-and-reset rule as in RemovePolicy.
                        var result = new RemoteFilteringPolicies().ReorderPolicies(list);

                        //Remoting Filtering Policy version will get reset once Policy Data is changed
                        remoteFilteringPolicyVersionAndData = null;

                        return result;
                    }
                default:
                    throw new ArgumentOutOfRangeException("Invalid PolicySettingType - " + type);
            }
        }

        /// <summary>
        ///  Updates the Enabled/Disabled status of a policy.
        /// </summary>
        /// <param name="type">Type of the policy - Eg. WebBrowsingControl, WebFilteringControl, IMControl etc.</param>
        /// <param name="id">ID of the policy to be updated.</param>
        /// <param name="flag">true to enable the policy; false to disable it</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool SetPolicyState(PolicySettingType type, Guid id, bool flag)
        {
            switch (type)
            {
                case PolicySettingType.WebBrowsingControl:
                    return new WebBrowsingPolicies().SetPolicyState(id, flag);

                case PolicySettingType.WebFilteringControl:
                    return new WebFilteringPolicies().SetPolicyState(id, flag);

                case PolicySettingType.IMControl:
                    return new IMPolicies().SetPolicyState(id, flag);


                case PolicySettingType.StreamingMediaControl:
                    return new StreamingMediaPolicies().SetPolicyState(id, flag);


                case PolicySettingType.DownloadControl:
                    return new DownloadControlPolicies().SetPolicyState(id, flag);


                case PolicySettingType.SecurityControl:
                    return new SecurityPolicies().SetPolicyState(id, flag);

                case PolicySettingType.RemoteFilteringControl:
                    lock (remoteFilteringPolicyVersionAndDataSyncObj)
                    {
                        // Same lock-and-reset rule as in RemovePolicy.
                        var result = new RemoteFilteringPolicies().SetPolicyState(id, flag);

                        //Remoting Filtering Policy version will get reset once Policy Data is changed
                        remoteFilteringPolicyVersionAndData = null;

                        return result;
                    }

                default:
                    throw new ArgumentOutOfRangeException("Invalid PolicySettingType - " + type);
            }
        }

        #endregion Policies Order, Status

        #region Websites Content Category Classifier

        /// <summary>
        /// Gets the details of the entire content categories and sub categories.
        /// </summary>
        /// <returns>Category Types configured in Configuratin DB</returns>
        public IEnumerable<CategoryType> GetWebsiteContentCategories()
        {
            // ToList fixes the set of objects, so the Type resets below apply to the same
            // instances that are returned.
            var categoryTypes = new SiteCategoryClassifier().GetCategoryTypes().ToList();

            //Avoid circular reference while sending Websites content classifier information
            foreach (CategoryType categoryType in categoryTypes)
            {
                foreach (Category category in categoryType.Categories)
                {
                    // This changes the Category objects returned by SiteCategoryClassifier itself,
                    // not copies of them.
                    category.Type = null;
                }
            }

            return categoryTypes;
        }

        #endregion Websites Content Category Classifier

        #region Web Filtering Policy

        /// <summary>
        /// Gets the saved Web filtering policy data.
        /// </summary>
        /// <param name="id">ID of the web filtering</param>
        /// <returns>Web filtering policy data</returns>
        public WebFilteringPolicyData GetWebFilteringPolicy(Guid id)
        {
            return new WebFilteringPolicies().GetPolicyData(id);
        }

        /// <summary>
        /// Updates the web filtering policy data.
        /// </summary>
        /// <param name="policy">Policy data with the updated details</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateWebFilteringPolicy(WebFilteringPolicyData policy)
        {
            return new WebFilteringPolicies().UpdatePolicyData(policy);
        }
        #endregion Web Filtering Policy

        #region Web Browsing Extension Settings

        /// <summary>
        /// Gets the saved web browsing extension settings data.
        /// </summary>
        /// <param name="id">ID of the web browsing extension settings to get. This id can be obtained <see cref="PolicySettings.GetPolicies"/> method.</param>
        /// <returns>Available web browsing extension settings information.</returns>
        public WebBrowsingPolicyData GetWebBrowsingPolicy(Guid id)
        {
            return new WebBrowsingPolicies().GetPolicyData(id);
        }

        /// <summary>
        /// Updates the web browsing extension settings.
        /// </summary>
        /// <param name="policy">Policy data with updated details.</param>
        /// <returns>true if update is successful; false otherwise.</returns>
        public bool UpdateWebBrowsingPolicy(WebBrowsingPolicyData policy)
        {
            return new WebBrowsingPolicies().UpdatePolicyData(policy);
        }

        #endregion Web Browsing Extension Settings

        #region Streaming Media Control

        /// <summary>
        /// Gets the saved streaming media control data.
        /// </summary>
        /// <param name="id">ID of the streaming media control policy</param>
        /// <returns>Streaming media control policy data</returns>
        public StreamingMediaPolicyData GetStreamingMediaPolicy(Guid id)
        {
            return new StreamingMediaPolicies().GetStreamingMediaPolicy(id);
        }

        /// <summary>
        /// Updates the streaming media control policy data.
        /// </summary>
        /// <param name="policy">Policy data with updated information</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateStreamingMediaPolicy(StreamingMediaPolicyData policy)
        {
            return new StreamingMediaPolicies().UpdateStreamingMediaPolicy(policy);
        }

        #endregion Streaming Media Control

        #region IM Control Policies

        /// <summary>
        /// Gets the saved IM control data.
        /// </summary>
        /// <param name="id">ID of the IM control policy</param>
        /// <returns>IM Control policy data</returns>
        public IMControlPolicyData GetIMControlPolicy(Guid id)
        {
            return new IMPolicies().GetIMControlPolicy(id);
        }

        /// <summary>
        /// Updates the IM control policy data.
        /// </summary>
        /// <param name="policy">Policy data with updated information</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateIMControlPolicy(IMControlPolicyData policy)
        {
            return new IMPolicies().UpdateIMPolicy(policy);
        }

        #endregion IM Control Policies

        #region Antiphishing

        /// <summary>
        /// Gets the saved Antiphishing state
        /// </summary>
        /// <returns>true if Antiphishing is saved as enabled; false otherwise</returns>
        public bool GetAntiphishingState()
        {
            // The key string must match the one written by SetAntiphishingState.
            return ConfigHelper.GetItemBoolValue("Antiphishing");
        }

        /// <summary>
        /// Updates the Antiphishing state
        /// </summary>
        /// <param name="newState">true if Antiphishing is to be enabled; false otherwise</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool SetAntiphishingState(bool newState)
        {
            return ConfigHelper.SetItemBoolValue("Antiphishing", newState);
        }

        /// <summary>
        /// Gets the saved Antiphishing notification data
        /// </summary>
        /// <returns>Antiphishing notification data</returns>
        public PolicyViolationNotificationData GetAntiphishingNotificationData()
        {
            return new AntiphishingNotifications().GetAntiphishingNotificationData();
        }

        /// <summary>
        /// Updates the Antiphishing notification data
        /// </summary>
        /// <param name="notificationData">Updated notification data</param>
        /// <returns>true if notification data is updated successfully; false otherwise</returns>
        public bool SetAntiphishingNotificationData(PolicyViolationNotificationData notificationData)
        {
            return new AntiphishingNotifications().SetAntiphishingNotificationData(notificationData);
        }

        #endregion Antiphishing

        #region GaldeRel

        /// <summary>
        /// Gets the saved GaldeRel state
        /// </summary>
        /// <returns>true if GaldeRel is saved as enabled; false otherwise</returns>
        public bool GetGaldeRelState()
        {
            // The key string must match the one written by SetGaldeRelState.
            return ConfigHelper.GetItemBoolValue("GaldeRel");
        }

        /// <summary>
        /// Updates the GaldeRel state
        /// </summary>
        /// <param name="newState">true if GaldeRel is to be enabled; false otherwise</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool SetGaldeRelState(bool newState)
        {
            return ConfigHelper.SetItemBoolValue("GaldeRel", newState);
        }

        /// <summary>
        /// Gets the saved GaldeRel notification data
        /// </summary>
        /// <returns>GaldeRel notification data</returns>
        public PolicyViolationNotificationData GetGaldeRelNotificationData()
        {
            return new GaldeRelNotifications().GetGaldeRelNotificationData();
        }

        /// <summary>
        /// Updates the GaldeRel notification data
        /// </summary>
        /// <param name="notificationData">Updated notification data</param>
        /// <returns>true if notification data is updated successfully; false otherwise</returns>
        public bool SetGaldeRelNotificationData(PolicyViolationNotificationData notificationData)
        {
            return new GaldeRelNotifications().SetGaldeRelNotificationData(notificationData);
        }

        #endregion GaldeRel

        #region File Type Categories

        /// <summary>
        /// Gets the File Categories for Scanning purpose
        /// </summary>
        /// <returns>Scanning File Categories</returns>
        public IEnumerable<FileTypeCategory> GetScanningFileCategories()
        {
            var classifier = new FileTypeClassifier();
            // Every file type ID listed in a category is expected to have a row in tb_FileTypes.
            List<FileTypeCategory> categories = classifier.GetFileTypeCategories().ToList();

            try
            {
                // All file types are read in one query and matched in memory, rather than querying
                // once per file type.
                var fileTypeList = ConfigurationDbHelper.ReadData<Common.Data.FileType>(dataReader => new Common.Data.FileType()
                {
                    ID = dataReader.GetInt32("filetype_id"),
                    Description = dataReader["description"].ToString(),
                    Name = dataReader["name"].ToString(),
                    ContentType = dataReader["contenttype"].ToString()
                }, "select filetype_id, contenttype, name, description from tb_FileTypes");

                //Merge Name and Description with File Types in Categories
                foreach (var category in categories)
                {
                    foreach (var fileType in category.FileTypes)
                    {
                        // First throws InvalidOperationException when a category lists an ID that
                        // is missing from tb_FileTypes, and the handler below does not catch it.
                        // Each lookup is a linear scan of fileTypeList.
                        var fileTypeInfo = fileTypeList.First(fType => fType.ID == fileType.ID);
                        fileType.Name = fileTypeInfo.Name;
                        fileType.Description = fileTypeInfo.Description;
                        fileType.ContentType = fileTypeInfo.ContentType;
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // Only database errors are logged here. They are rethrown so the caller still sees
                // the failure.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve Scanning File Type Categories. {0}", ex);
                throw;
            }

            return categories;
        }

        #endregion File Type Categories

        #region Download Control Policy

        /// <summary>
        /// Gets the saved download policy data.
        /// </summary>
        /// <param name="id">ID of the download policy</param>
        /// <returns>Download policy data</returns>
        public DownloadPolicyData GetDownloadPolicy(Guid id)
        {
            return new DownloadControlPolicies().GetDownloadControlPolicy(id);

        }

        /// <summary>
        /// Updates the download policy data
        /// </summary>
        /// <param name="policy">Policy data with updated information</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateDownloadPolicy(DownloadPolicyData policy)
        {
            return new DownloadControlPolicies().UpdateDownloadControlPolicy(policy);
        }

        #endregion Download Control Policy

        #region Security Control Policy

        /// <summary>
        /// Gets the saved security policy data.
        /// </summary>
        /// <param name="id">ID of the security policy</param>
        /// <returns>Security policy data</returns>
        public SecurityPolicyData GetSecurityPolicy(Guid id)
        {
            return new SecurityPolicies().GetSecurityPolicy(id);

        }

        /// <summary>
        /// Updates the security policy data
        /// </summary>
        /// <param name="policy">Policy data with updated information</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateSecurityPolicy(SecurityPolicyData policy)
        {
            return new SecurityPolicies().UpdateSecurityPolicy(policy);
        }

        #endregion Security Control Policy

        #region Antivirus Engine

        /// <summary>
        /// Gets the saved Antivirus Engine state.
        /// </summary>
        /// <param name="engine">Antivirus engine in consideration</param>
        /// <returns>true if Antivirus Engine is saved as enabled; false otherwise.</returns>
        public bool GetAntivirusEngineState(AntivirusEngine engine)
        {
            return new AntivirusEngines().GetAntivirusEngineState(engine);
        }

        /// <summary>
        /// Updates the saved Antivirus Engine state.
        /// </summary>
        /// <param name="engine">Antivirus engine in consideration</param>
        /// <param name="newState">true to enable the engine; false otherwise</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool SetAntivirusEngineState(AntivirusEngine engine, bool newState)
        {
            return new AntivirusEngines().SetAntivirusEngineState(engine, newState);
        }

        /// <summary>
        /// Gets the saved Antivirus Engine options.
        /// </summary>
        /// <param name="engine">Antivirus engine in consideration</param>
        /// <returns>Antivirus Engine options</returns>
        public AntivirusScanningEngineOptions GetAntivirusEngineOptions(AntivirusEngine engine)
        {
            return new AntivirusEngineOptions().GetAntivirusEngineOptions(engine);
        }

        /// <summary>
        /// Updates the saved Antivirus Engine options.
        /// </summary>
        /// <param name="engine">Antivirus engine in consideration</param>
        /// <param name="options">Options for Antivirus Engine</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool SetAntivirusEngineOptions(AntivirusEngine engine, AntivirusScanningEngineOptions options)
        {
            return new AntivirusEngineOptions().SetAntivirusEngineOptions(engine, options);
        }
        #endregion Antivirus Engine

        #region Remote Filtering

        /// <summary>
        /// Remoting Filtering Policy configuration version and Data
        /// </summary>
        private RemoteFilteringPolicyVersionAndData remoteFilteringPolicyVersionAndData { get; set; }

        /// <summary>
        /// Object used for locking to handle thread-safety for remote filtering policy Version and data
        /// </summary>
        private object remoteFilteringPolicyVersionAndDataSyncObj = new object();

        /// <summary>
        /// Gets the Remote Filtering policy version and data. 
        /// </summary>
        /// <returns>Remote Filtering policy version and data from Configuration DB</returns>
        public RemoteFilteringPolicyVersionAndData GetRemoteFilteringPolicyVersionAndData()
        {
            // Double-checked lock. The outer test skips locking once the cache is loaded, and the
            // inner test stops two threads that both saw null from loading twice. The class is
            // exported as Shared, so one cache and one lock serve every importer.
            if (remoteFilteringPolicyVersionAndData == null)
            {
                lock (remoteFilteringPolicyVersionAndDataSyncObj)
                {
                    if (remoteFilteringPolicyVersionAndData == null)
                    {
                        // If this returns null, the cache stays empty and the next call reads the
                        // database again.
                        remoteFilteringPolicyVersionAndData = new RemoteFilteringPolicies().GetRemoteFilteringPolicyVersionAndData();
                    }
                }
            }

            return remoteFilteringPolicyVersionAndData;
        }

        /// <summary>
        /// The stored remote rules changed: the version and data are read again on the next
        /// request.
        /// </summary>
        public void OnRemoteRulesChanged()
        {
            // This takes the same lock as the loader, so a load that started before the rules
            // changed cannot overwrite the reset.
            lock (remoteFilteringPolicyVersionAndDataSyncObj)
            {
                remoteFilteringPolicyVersionAndData = null;
            }
        }

        /// <summary>
        /// Gets the saved Remote Filtering policy data.
        /// </summary>
        /// <param name="id">ID of the Remote Filtering policy</param>
        /// <returns>Remote Filtering policy data</returns>
        public RemoteFilteringPolicyData GetRemoteFilteringPolicy(Guid id)
        {
            // This reads straight from the database and neither uses nor fills the cached version
            // and data.
            return new RemoteFilteringPolicies().GetPolicyData(id);
        }

        /// <summary>
        /// Updates the remote filtering policy data.
        /// </summary>
        /// <param name="policy">Policy data with updated information</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public bool UpdateRemoteFilteringPolicy(RemoteFilteringPolicyData policy)
        {
            lock (remoteFilteringPolicyVersionAndDataSyncObj)
            {
                // Same lock-and-reset rule as in RemovePolicy. If UpdatePolicyData throws, the
                // reset is skipped.
                var result = new RemoteFilteringPolicies().UpdatePolicyData(policy);

                //Remoting Filtering Policy version will get reset once Policy Data is changed
                remoteFilteringPolicyVersionAndData = null;

                return result;
            }
        }

        /// <summary>
        /// Clones the WebFilteringPolicyData into <see cref="RemoteFilteringPolicyData"/>
        /// </summary>
        /// <param name="webFilteringPolicyData">Web Filtering policy data</param>
        /// <returns>Remote filtering policy data</returns>
        public RemoteFilteringPolicyData CloneWebToRemoteFilteringData(WebFilteringPolicyData webFilteringPolicyData)
        {
            var converter = new WebFilteringPolicyConverter();
            return converter.ConvertToRemoteFiltering(webFilteringPolicyData);
        }

        #endregion Remote Filtering
    }
}
