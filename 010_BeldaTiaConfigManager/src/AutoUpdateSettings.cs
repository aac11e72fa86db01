/*
 * Reads and writes the auto-update settings (enabled flag, success notifications and check
 * interval in hours) for each supported engine type. The two public methods switch on EngineType
 * and hand off to one private getter or setter per engine. Five engines keep their three values as
 * separately named items. Those items are read through ConfigHelper and written together through a
 * ConfigUpdateHelper, which is committed once or rolled back on a SQLite error. BitDefender,
 * Kaspersky and Vipre instead delegate both directions to ConfigHelper's antivirus update
 * settings, keyed by a lowercase string, and every step logs through the shared Log trace source.
 */
using System;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// MEF hands one shared instance of this class to every import of IAutoUpdateSettings in the
    /// container; the class has no fields, so that shared instance carries no state from one call
    /// to the next.
    /// </summary>
    [Export(typeof (IAutoUpdateSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AutoUpdateSettings : IAutoUpdateSettings
    {
        /// <summary>
        /// Maps an engine type to its getter, and each case returns the settings object that getter
        /// builds or fetches. An EngineType value with no case here, such as a newly added enum
        /// member, reaches the default branch and throws ArgumentOutOfRangeException instead of
        /// returning a default.
        /// </summary>
        public EngineAutoUpdateSettings GetAutoUpdateSettings(EngineType engineType)
        {
            // Logged at Information level; since the Log source is created at Warning level, this
            // event is filtered out unless the application configuration raises that source's
            // switch.
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Getting auto-update settings for engine: {0}", engineType);
            switch(engineType)
            {
                case EngineType.AntiPhishing:
                    return GetAntiPhishingAutoUpdateSettings();
                case EngineType.BitDefender:
                    return GetBitDefenderAutoUpdateSettings();
                case EngineType.BrightCloud:
                    return GetBrightCloudAutoUpdateSettings();
                case EngineType.InstantMessaging:
                    return GetInstantMessagingAutoUpdateSettings();
                case EngineType.Kaspersky:
                    return GetKasperskyAutoUpdateSettings();
                case EngineType.Vipre:
                    return GetVipreAutoUpdateSettings();
                case EngineType.StreamingMedia:
                    return GetStreamingMediaAutoUpdateSettings();
                case EngineType.GaldeRel:
                    return GetGaldeRelAutoUpdateSettings();
                default:
                    throw new ArgumentOutOfRangeException("Invalid engine type");
            }            
        }

        /// <summary>
        /// Mirror of GetAutoUpdateSettings for writing: the same engine types route to matching
        /// setters, and unlisted types throw. The bool comes straight from the setter, so it is
        /// true for the five item-based engines whenever no exception escapes, and whatever
        /// ConfigHelper reports for the three antivirus engines.
        /// </summary>
        public bool SetAutoUpdateSettings(EngineType engineType, EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Setting auto-update settings for engine: {0}", engineType);
            switch (engineType)
            {
                case EngineType.AntiPhishing:
                    return SetAntiPhishingAutoUpdateSettings(settings);
                case EngineType.BitDefender:
                    return SetBitDefenderAutoUpdateSettings(settings);
                case EngineType.BrightCloud:
                    return SetBrightCloudAutoUpdateSettings(settings);
                case EngineType.InstantMessaging:
                    return SetInstantMessagingAutoUpdateSettings(settings);
                case EngineType.Kaspersky:
                    return SetKasperskyAutoUpdateSettings(settings);
                case EngineType.Vipre:
                    return SetVipreAutoUpdateSettings(settings);
                case EngineType.StreamingMedia:
                    return SetStreamingMediaAutoUpdateSettings(settings);
                case EngineType.GaldeRel:
                    return SetGaldeRelAutoUpdateSettings(settings);
                default:
                    throw new ArgumentOutOfRangeException("Invalid engine type");
            }   
        }   

        /// <summary>
        /// Builds the result from three separate items with the Antiphishing prefix: two booleans
        /// and an integer hour count. These key names must stay identical to the ones written in
        /// SetAntiPhishingAutoUpdateSettings, or values saved there would not be read back here.
        /// </summary>
        private EngineAutoUpdateSettings GetAntiPhishingAutoUpdateSettings()
        {
            var settings = new EngineAutoUpdateSettings
                               {
                                   Enabled = ConfigHelper.GetItemBoolValue("Antiphishing_Check_For_Updates"),
                                   NotifySuccessfullUpdates =
                                       ConfigHelper.GetItemBoolValue("Antiphishing_Update_Success_Notifications"),
                                   CheckInterval = ConfigHelper.GetItemIntValue("Antiphishing_Check_Hours")
                               };

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning AntiPhishing auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// BrightCloud's items use the Webgrade prefix and, unlike the other item-based engines,
        /// the names Auto_Updates and Update_Check_Hours rather than Check_For_Updates and
        /// Check_Hours; SetBrightCloudAutoUpdateSettings writes these same three names.
        /// </summary>
        private EngineAutoUpdateSettings GetBrightCloudAutoUpdateSettings()
        {
            var settings = new EngineAutoUpdateSettings
                               {
                                   Enabled = ConfigHelper.GetItemBoolValue("Webgrade_Auto_Updates"),
                                   NotifySuccessfullUpdates =
                                       ConfigHelper.GetItemBoolValue("Webgrade_Update_Success_Notifications"),
                                   CheckInterval = ConfigHelper.GetItemIntValue("Webgrade_Update_Check_Hours")
                               };

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning BrightCloud auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// Same three-item read with the InstantMessaging prefix, paired with the keys in
        /// SetInstantMessagingAutoUpdateSettings.
        /// </summary>
        private EngineAutoUpdateSettings GetInstantMessagingAutoUpdateSettings()
        {
            var settings = new EngineAutoUpdateSettings
                               {
                                   Enabled = ConfigHelper.GetItemBoolValue("InstantMessaging_Check_For_Updates"),
                                   NotifySuccessfullUpdates =
                                       ConfigHelper.GetItemBoolValue("InstantMessaging_Update_Success_Notifications"),
                                   CheckInterval = ConfigHelper.GetItemIntValue("InstantMessaging_Check_Hours")
                               };

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning InstantMessaging auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// Same three-item read with the StreamingMedia prefix.
        /// </summary>
        private EngineAutoUpdateSettings GetStreamingMediaAutoUpdateSettings()
        {
            var settings = new EngineAutoUpdateSettings
                               {
                                   Enabled = ConfigHelper.GetItemBoolValue("StreamingMedia_Check_For_Updates"),
                                   NotifySuccessfullUpdates =
                                       ConfigHelper.GetItemBoolValue("StreamingMedia_Update_Success_Notifications"),
                                   CheckInterval = ConfigHelper.GetItemIntValue("StreamingMedia_Check_Hours")
                               };

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning StreamingMedia auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// Same three-item read with the GaldeRel prefix.
        /// </summary>
        private EngineAutoUpdateSettings GetGaldeRelAutoUpdateSettings()
        {
            var settings = new EngineAutoUpdateSettings
                               {
                                   Enabled = ConfigHelper.GetItemBoolValue("GaldeRel_Check_For_Updates"),
                                   NotifySuccessfullUpdates =
                                       ConfigHelper.GetItemBoolValue("GaldeRel_Update_Success_Notifications"),
                                   CheckInterval = ConfigHelper.GetItemIntValue("GaldeRel_Check_Hours")
                               };

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning GaldeRel auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// Antivirus engines use no per-item keys here; ConfigHelper.GetAntivirusUpdateSettings
        /// returns the whole settings object for an engine string, here "bitdefender", which must
        /// match the string SetBitDefenderAutoUpdateSettings passes when writing.
        /// </summary>
        private EngineAutoUpdateSettings GetBitDefenderAutoUpdateSettings()
        {
            var settings = ConfigHelper.GetAntivirusUpdateSettings("bitdefender");
            
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning BitDefender auto-update settings: {0}", settings);

            return settings;
        }

        private EngineAutoUpdateSettings GetKasperskyAutoUpdateSettings()
        {
            var settings = ConfigHelper.GetAntivirusUpdateSettings("kaspersky");

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning Kaspersky auto-update settings: {0}", settings);

            return settings;
        }

        /// <summary>
        /// Vipre is looked up under the string "norman", the same string SetVipreAutoUpdateSettings
        /// writes with, so reads and writes for this engine stay paired.
        /// </summary>
        private EngineAutoUpdateSettings GetVipreAutoUpdateSettings()
        {
            var settings = ConfigHelper.GetAntivirusUpdateSettings("norman");
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Returning Vipre auto-update settings: {0}", settings);
            return settings;
        }

        /// <summary>
        /// Writes the three AntiPhishing items through one ConfigUpdateHelper so they are committed
        /// together; the using block disposes the helper after either the commit or the rethrow.
        /// </summary>
        private bool SetAntiPhishingAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting AntiPhishing auto-update settings: {0}", settings);
            using (var configUpdater = new ConfigUpdateHelper())
            {
                try
                {
                    configUpdater.SetItemBoolValue("Antiphishing_Check_For_Updates", settings.Enabled);
                    configUpdater.SetItemBoolValue("Antiphishing_Update_Success_Notifications",
                                                   settings.NotifySuccessfullUpdates);
                    configUpdater.SetItemIntValue("Antiphishing_Check_Hours", settings.CheckInterval);
                    // CommitTransaction runs only after all three writes return; if any write
                    // throws, control goes to the catch without reaching the commit.
                    configUpdater.CommitTransaction();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                    // Only a SQLiteException is caught: the transaction is rolled back and the
                    // same exception is rethrown with its stack trace intact, so callers of
                    // SetAutoUpdateSettings see the failure rather than a false result.
                    configUpdater.RollbackTransaction();
                    throw;
                }
            }
            // Reached only when the commit completed without throwing; this method has no path
            // that returns false.
            return true;
        }

        /// <summary>
        /// Writes the Webgrade-named items that GetBrightCloudAutoUpdateSettings reads, with the
        /// same commit-or-roll-back handling as the AntiPhishing setter.
        /// </summary>
        private bool SetBrightCloudAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting BrightCloud auto-update settings: {0}", settings);
            using (var configUpdater = new ConfigUpdateHelper())
            {
                try
                {
                    configUpdater.SetItemBoolValue("Webgrade_Auto_Updates", settings.Enabled);
                    configUpdater.SetItemBoolValue("Webgrade_Update_Success_Notifications",
                                                   settings.NotifySuccessfullUpdates);
                    configUpdater.SetItemIntValue("Webgrade_Update_Check_Hours", settings.CheckInterval);
                    configUpdater.CommitTransaction();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                    configUpdater.RollbackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Same transactional three-item write for the InstantMessaging prefix.
        /// </summary>
        private bool SetInstantMessagingAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting InstantMessaging auto-update settings: {0}", settings);
            using (var configUpdater = new ConfigUpdateHelper())
            {
                try
                {
                    configUpdater.SetItemBoolValue("InstantMessaging_Check_For_Updates", settings.Enabled);
                    configUpdater.SetItemBoolValue("InstantMessaging_Update_Success_Notifications",
                                                   settings.NotifySuccessfullUpdates);
                    configUpdater.SetItemIntValue("InstantMessaging_Check_Hours", settings.CheckInterval);
                    configUpdater.CommitTransaction();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                    configUpdater.RollbackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Same transactional three-item write for the StreamingMedia prefix.
        /// </summary>
        private bool SetStreamingMediaAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting StreamingMedia auto-update settings: {0}", settings);
            using (var configUpdater = new ConfigUpdateHelper())
            {
                try
                {
                    configUpdater.SetItemBoolValue("StreamingMedia_Check_For_Updates", settings.Enabled);
                    configUpdater.SetItemBoolValue("StreamingMedia_Update_Success_Notifications",
                                                   settings.NotifySuccessfullUpdates);
                    configUpdater.SetItemIntValue("StreamingMedia_Check_Hours", settings.CheckInterval);
                    configUpdater.CommitTransaction();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                    configUpdater.RollbackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Same transactional three-item write for the GaldeRel prefix.
        /// </summary>
        private bool SetGaldeRelAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting GaldeRel auto-update settings: {0}", settings);
            using (var configUpdater = new ConfigUpdateHelper())
            {
                try
                {
                    configUpdater.SetItemBoolValue("GaldeRel_Check_For_Updates", settings.Enabled);
                    configUpdater.SetItemBoolValue("GaldeRel_Update_Success_Notifications",
                                                   settings.NotifySuccessfullUpdates);
                    configUpdater.SetItemIntValue("GaldeRel_Check_Hours", settings.CheckInterval);
                    configUpdater.CommitTransaction();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                    configUpdater.RollbackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// No ConfigUpdateHelper or try/catch here: the write, any transaction handling and the
        /// bool result all come from ConfigHelper.SetAntivirusUpdateSettings, keyed by the same
        /// "bitdefender" string the getter uses.
        /// </summary>
        private bool SetBitDefenderAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting BitDefender auto-update settings: {0}", settings);
            return ConfigHelper.SetAntivirusUpdateSettings("bitdefender", settings);
        }

        /// <summary>
        /// Delegates to ConfigHelper with "kaspersky", the key GetKasperskyAutoUpdateSettings
        /// reads.
        /// </summary>
        private bool SetKasperskyAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting Kaspersky auto-update settings: {0}", settings);
            return ConfigHelper.SetAntivirusUpdateSettings("kaspersky", settings);
        }

        /// <summary>
        /// Writes under "norman", matching the key GetVipreAutoUpdateSettings reads.
        /// </summary>
        private bool SetVipreAutoUpdateSettings(EngineAutoUpdateSettings settings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Setting Vipre auto-update settings: {0}", settings);
            return ConfigHelper.SetAntivirusUpdateSettings("norman", settings);
        }
    }
}
