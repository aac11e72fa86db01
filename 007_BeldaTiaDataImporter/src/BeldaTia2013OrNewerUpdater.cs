/*
 * Upgrades an existing 2013-or-later database schema step by step up to version 11, running as a
 * background worker's DoWork handler. Import reads the stored schema version through a
 * DbUpdaterBase worker chosen by database type. Each matching step upgrades the schema and writes
 * the next version, so one run can climb several steps. Every step follows the same order:
 * initialize the worker, open a connection, run the upgrade, record the new version, then call
 * Terminate with a success flag. Progress goes into the inherited itemsCount and importedItems
 * counters. Status is pushed to GeneralSettings at the start and again in a finally block, while a
 * failure is logged and turned into ImportingError rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Threading;
using BeldaTia.Dal.CSV;

namespace BeldaTia.DataImporter
{
    //This class imports 2013 or newer DB because schema is similar
    public class BeldaTia2013OrNewerUpdater : DataImporterBase
    {
        //Guid scope dedicated for this class
        static readonly Guid activityId =
            new Guid("137146C3-B9F9-4BDC-9BC8-DC0203D1947B");

        /// <summary>
        /// Worker for the current database type, created anew at the start of each Import.
        /// </summary>
        DbUpdaterBase updaterWorker;

        /// <summary>
        /// Set once in the constructor. It gates the post-upgrade step that moves the
        /// partially-upgraded-to-2016 version to 10.
        /// </summary>
        bool runPostUpgrade;

        #region Properties
        /// <summary>
        /// Collection of Collector services.
        /// </summary>
        [ImportMany]
        IEnumerable<Lazy<IServiceModule, ICollectorServiceMetadata>> CollectorServices { get; set; }

        /// <summary>
        /// CatalogManager composition in the constructor fills this. Import uses it to publish
        /// status and to load default database settings.
        /// </summary>
        [Import]
        IGeneralSettings GeneralSettings { get; set; }
        #endregion

        /// <summary>
        /// Collects dates parsed from activity table names by SetExistingDate. Nothing here removes
        /// entries.
        /// </summary>
        List<DateTime> availableDates = new List<DateTime>();

        /// <summary>
        /// The post-upgrade step can only run if runPostUpgrade is true here.
        /// </summary>
        public BeldaTia2013OrNewerUpdater(bool runPostUpgrade)
            : base()
        {
            try
            {
                // Composition must come first, since GeneralSettings stays null until it runs.
                CatalogManager.Instance.ComposeParts(this);
                // Registers with the base which import types this updater accepts.
                supportedTypes.Add(DataImporterType.ImportAllData);
                supportedTypes.Add(DataImporterType.ImportActivityLogs);
                supportedTypes.Add(DataImporterType.ImportSearchTermLogs);

                this.runPostUpgrade = runPostUpgrade;
            }
            catch (Exception ex)
            {
                //log this exception
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize BeldaTia2013OrNewerUpdater {0}", ex);
                // Rethrows after logging, so a failed composition also fails construction.
                throw;
            }
        }
        
        #region Import
        /// <summary>
        /// Runs as a DoWork handler. Errors are caught inside, so a failure shows up in status and
        /// the last error rather than in the worker's completion error.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {                        
            using (var scope = new ActivityTracerScope(Log.Trace, "Importing data from 2013 or newer DB", activityId))
            {
                try
                {
                    status = DataImporterStatusType.Importing;
                    GeneralSettings.SetDalUpdateStatus(status);

                    // Must run before the worker is created, because the worker is built from
                    // settings.DatabaseSettings.
                    OverwriteDefaultDatabaseSettings();

                    // Picks the Firebird worker only for Firebird; every other type gets the SQL
                    // worker.
                    updaterWorker = CreateUpdateWorker(settings.DatabaseSettings.DatabaseType);
                    //Get database version
                    //This could take some time, because SQL server needs some time to 'startup' 
                    Version version = updaterWorker.GetDbVersion(null);

                    // The version is re-read after each step, so the next if can pick up where the
                    // previous step ended. Trace: 2013 becomes partially upgraded, then
                    // partially-to-2015 SR2, then partially-to-2016, and with runPostUpgrade it
                    // continues to 10 and 11. itemsCount is set only while it is still zero, so
                    // the first step reached fixes the total: 8 for 2013, 2 for later starts.
                    if (version == Constants.BeldaTiaVersion2013)
                    {
                        if (itemsCount == 0)
                        {
                            itemsCount = 8;
                        }
                        UpgradeToBeldaTia2015Partially(updaterWorker);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    if (version == Constants.BeldaTiaVersion2013PartiallyUpgraded)
                    {
                        if (itemsCount == 0)
                        {
                            itemsCount = 2;
                        }
                        UpgradeToBeldaTia2015SR2(updaterWorker, Constants.BeldaTiaVersion2013PartiallyUpgradedTo2015SR2);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    if (version == Constants.BeldaTiaVersion2013PartiallyUpgradedTo2015SR2)
                    {
                        if (itemsCount == 0)
                        {
                            itemsCount = 2;
                        }
                        UpgradeToBeldaTia2016(updaterWorker, Constants.BeldaTiaVersion2013PartiallyUpgradedTo2016);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    // Skipped when runPostUpgrade is false, leaving the version as the previous
                    // step set it.
                    if (runPostUpgrade && version == Constants.BeldaTiaVersion2013PartiallyUpgradedTo2016)
                    {
                        UpgradeToBeldaTia2015PostUpgrade(updaterWorker);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    // A database already at 2015 starts here and moves through 2015 SR2 and 10 to
                    // 11.
                    if (version == Constants.BeldaTiaVersion2015)
                    {
                        if (itemsCount == 0)
                        {
                            itemsCount = 2;
                        }
                        UpgradeToBeldaTia2015SR2(updaterWorker, Constants.BeldaTiaVersion2015SR2);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    if (version == Constants.BeldaTiaVersion2015SR2)
                    {
                        if (itemsCount == 0)
                        {
                            itemsCount = 2;
                        }
                        UpgradeToBeldaTia2016(updaterWorker, Constants.BeldaTiaVersion10);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    // This step leaves itemsCount untouched, so a database starting at 10 keeps
                    // whatever itemsCount already held.
                    if (version == Constants.BeldaTiaVersion10)
                    {
                        UpgradeToBeldaTia11(updaterWorker, Constants.BeldaTiaVersion11);
                        // set new version in case other upgrade is initiated after this one
                        version = updaterWorker.GetDbVersion(null);
                    }
                    
                    // Reached only when no step threw.
                    status = DataImporterStatusType.Imported;
                }                
                catch (Exception ex)
                {
                    //log this exception
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", ex);

                    //set state
                    SetLastError("Import data from the database failed: {0}", ex.Message);
                }
                finally
                {
                    // Publishes the final status whether or not a step threw. SetLastError has
                    // already set ImportingError on failure.
                    GeneralSettings.SetDalUpdateStatus(status);
                }
            }
        }
        /// <summary>
        /// Does nothing once status is ImportingError. It adds one to importedItems before the
        /// upgrade and one after, so each step counts two items. The version is written on the same
        /// connection before Terminate, so the schema change and the version mark end together. On
        /// any exception Terminate gets false and the exception goes on to Import's catch.
        /// </summary>
        private void UpgradeToBeldaTia2015Partially(DbUpdaterBase updaterWorker)
        {
            if (status != DataImporterStatusType.ImportingError)
            {
                updaterWorker.Initialize(activityId);
                ++importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        //Perform upgrade to Partially BeldaTia2015
                        updaterWorker.UpgradeDBToBeldaTia2015Partially(connection);
                        ++importedItems;

                        //Update version to Partially 2013
                        updaterWorker.UpgradeVersion(connection, Constants.BeldaTiaVersion2013PartiallyUpgraded);
                    }
                    catch (Exception)
                    {
                        //close transaction and connections                       
                        updaterWorker.Terminate(connection, false);
                        //let exception ream
                        throw;
                    }

                    //close transaction and connections
                    updaterWorker.Terminate(connection, true);
                }
            }
        }
        /// <summary>
        /// Takes the version to record because two paths share this upgrade with different end
        /// versions. From 2013-partial it records the partially-to-2015 SR2 version; from 2015 it
        /// records the plain 2015 SR2 version.
        /// </summary>
        private void UpgradeToBeldaTia2015SR2(DbUpdaterBase updaterWorker, Version version)
        {
            if (status != DataImporterStatusType.ImportingError)
            {
                updaterWorker.Initialize(activityId);

                ++importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        //Perform upgrade to BeldaTia2015 SR2
                        updaterWorker.UpgradeDBToBeldaTia2015SR2(connection);

                        ++importedItems;

                        //Update version to 2015 SR2
                        updaterWorker.UpgradeVersion(connection, version);
                    }
                    catch (Exception)
                    {
                        //close transaction and connections                       
                        updaterWorker.Terminate(connection, false);
                        //let exception ream
                        throw;
                    }

                    //close transaction and connections
                    updaterWorker.Terminate(connection, true);
                }
            }
        }
        /// <summary>
        /// Cancellation is switched off while the post-upgrade runs and switched back on once it
        /// returns. This step always records version 10.
        /// </summary>
        private void UpgradeToBeldaTia2015PostUpgrade(DbUpdaterBase updaterWorker)
        {
            if (status != DataImporterStatusType.ImportingError)
            {
                updaterWorker.Initialize(activityId);

                ++importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        isCancelationSupported = false;

                        //Perform upgrade to BeldaTia2015 Post upgrade
                        updaterWorker.UpgradeDBToBeldaTia2015PostUpgrade(connection);

                        isCancelationSupported = true;

                        ++importedItems;

                        //Update version to 10
                        updaterWorker.UpgradeVersion(connection, Constants.BeldaTiaVersion10);
                    }
                    catch (Exception)
                    {
                        //close transaction and connections                       
                        updaterWorker.Terminate(connection, false);
                        //let exception ream
                        throw;
                    }

                    //close transaction and connections
                    updaterWorker.Terminate(connection, true);
                }
            }
        }
        /// <summary>
        /// Shared by two paths. The partial path records the partially-to-2016 version and the 2015
        /// SR2 path records version 10.
        /// </summary>
        private void UpgradeToBeldaTia2016(DbUpdaterBase updaterWorker, Version version)
        {
            if (status != DataImporterStatusType.ImportingError)
            {
                updaterWorker.Initialize(activityId);

                ++importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        //Perform upgrade to BeldaTia2016
                        updaterWorker.UpgradeDBToBeldaTia2016(connection);

                        ++importedItems;

                        //Update version to BeldaTia2016
                        updaterWorker.UpgradeVersion(connection, version);
                    }
                    catch (Exception)
                    {
                        //close transaction and connections                       
                        updaterWorker.Terminate(connection, false);
                        //let exception ream
                        throw;
                    }

                    //close transaction and connections
                    updaterWorker.Terminate(connection, true);
                }
            }
        }

        /// <summary>
        /// Last step of the chain; Import passes version 11.
        /// </summary>
        private void UpgradeToBeldaTia11(DbUpdaterBase updaterWorker, Version version)
        {
            if (status != DataImporterStatusType.ImportingError)
            {
                updaterWorker.Initialize(activityId);

                ++importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        //Perform upgrade to BeldaTia11
                        updaterWorker.UpgradeDBToBeldaTia11(connection);

                        ++importedItems;

                        //Update version to BeldaTia11
                        updaterWorker.UpgradeVersion(connection, version);
                    }
                    catch (Exception)
                    {
                        //close transaction and connections                       
                        updaterWorker.Terminate(connection, false);
                        //let exception ream
                        throw;
                    }

                    //close transaction and connections
                    updaterWorker.Terminate(connection, true);
                }
            }
        }

        /// <summary>
        /// Create updater worker based on provided db settings.
        /// Additionally it will replace current settings with the one provided
        /// </summary>
        /// <param name="settings">Database settings that should be used for worker creation</param>
        /// <returns>Initialized updater worker</returns>
        public DbUpdaterBase CreateUpdateWorker(DataImporterSettings settings)
        {
            // Replaces this instance's settings, which the new worker and any later Import also
            // read.
            this.settings = settings;
            // Passing a DatabaseType selects the private overload, so this call does not recurse.
            return CreateUpdateWorker(settings.DatabaseSettings.DatabaseType);
        }
        /// <summary>
        /// Create database worker based on database type
        /// </summary>
        /// <param name="databaseType">Type of database for which worker will be created</param>
        /// <returns>A worker that can perform update</returns>
        private DbUpdaterBase CreateUpdateWorker(DatabaseType databaseType)
        {
            // Any type other than Firebird, including values added later, gets the SQL worker.
            // Both workers are built from the settings field, so it must be set before this call.
            if (databaseType == DatabaseType.Firebird)
                return new FirebirdUpdaterWorker(settings);
            else
                return new SqlUpdaterWorker(settings);
        }
        #endregion Import

        /// <summary>
        /// Stored defaults are loaded only when both the embedded path and the database name are
        /// empty. The password comes from a separate call and is copied onto them before they
        /// replace settings.DatabaseSettings.
        /// </summary>
        private void OverwriteDefaultDatabaseSettings()
        {
            if (String.IsNullOrEmpty(settings.DatabaseSettings.EmbededDatabasePath) && String.IsNullOrEmpty(settings.DatabaseSettings.DatabaseName))
            {
                DatabaseSettings databaseSettings = GeneralSettings.GetDatabaseSettings();
                databaseSettings.Password = GeneralSettings.GetDatabasePassword();
                settings.DatabaseSettings = databaseSettings;
            }
        }

        /// <summary>
        /// Besides recording the error, this marks status ImportingError, which each upgrade method
        /// checks before doing any work.
        /// </summary>
        protected override void SetLastError(string error, params object[] args)
        {
            base.SetLastError(error, args);
            status = DataImporterStatusType.ImportingError;
        }

        /// <summary>
        /// Expects ACTIVITYLOGS_ (13 characters) plus a yyyy-MM-dd date (10 characters), 23 in all
        /// after trimming; any other length gives null. The prefix itself is not checked. A
        /// 23-character name whose last 10 characters are not a valid date makes ParseExact throw
        /// FormatException.
        /// </summary>
        private DateTime? ExtractDateFromTableName(string tableName)
        {
            tableName = tableName.Trim();
            if (tableName.Length != 23)
            {
                return null;
            }

            string datePart = tableName.Substring(13);
            return DateTime.ParseExact(datePart, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private bool IsActivityTableInRequestedRange(string tableName)
        {
            DateTime? tableDate = ExtractDateFromTableName(tableName);
            if (!tableDate.HasValue)
            {
                return false;
            }

            // A missing bound leaves the range open on that side. Both ends are inclusive, but the
            // table date is at midnight, so a start with a time of day excludes that same day's
            // table.
            DateTime startDate = settings.StartDate ?? DateTime.MinValue;
            DateTime endDate = settings.EndDate ?? DateTime.MaxValue;
            return startDate <= tableDate.Value && tableDate.Value <= endDate;
        }

        /// <summary>
        /// Names that fail the length check are ignored. Every other name adds its date, duplicates
        /// included.
        /// </summary>
        private void SetExistingDate(string activityTableName)
        {
            DateTime? tableDate = ExtractDateFromTableName(activityTableName);
            if (tableDate.HasValue)
            {
                availableDates.Add(tableDate.Value);
            }
        }
    }
}
