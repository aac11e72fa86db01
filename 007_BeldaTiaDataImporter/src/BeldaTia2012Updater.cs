/*
 * Upgrades an existing database schema through each later step until it reaches BeldaTia2013, run
 * from the background worker that calls Import. Import stops every collector service, fills in
 * database settings if none were given, picks a Firebird or SQL worker, then reads the schema
 * version and chains the upgrade steps. Each step adds to the shared itemsCount and importedItems
 * progress counters, and only the SR1 step fills availableDates. A step that sets status to
 * ErrorOccured makes every later step do nothing. The finally block stores the final status and
 * restarts the collectors whatever happened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Upgrades an existing database one schema step at a time until it reaches BeldaTia2013, pausing
    /// the collectors while it runs.
    /// </summary>
    public class BeldaTia2012Updater : DataImporterBase
    {
        /// <summary>
        /// Filled by ComposeParts in the constructor. Import enumerates it twice, once to stop
        /// every module and once in its finally block to start them again.
        /// </summary>
        [ImportMany]
        private IEnumerable<Lazy<IServiceModule, ICollectorServiceMetadata>> CollectorServices
        {
            get;
            set;
        }

        [Import]
        private IGeneralSettings GeneralSettings { get; set; }

        [Import]
        private IStartUpTaskAlertSettings StartupTasksAlertsSettingsManager { get; set; }

        /// <summary>
        /// Set once per Import run; every upgrade step also receives it as a parameter.
        /// </summary>
        private DbUpdaterBase updaterWorker;

        /// <summary>
        /// Fixed identifier passed to the tracer scope and to every worker Initialize call, so
        /// trace output from one run shares one activity.
        /// </summary>
        private static readonly Guid activityId = new Guid("137146C3-B9F9-4BDC-9BC8-DC0203D1947B");

        #region Data members

        /// <summary>
        /// List of available activity dates.
        /// </summary>
        List<DateTime> availableDates = new List<DateTime>();

        #endregion

        public BeldaTia2012Updater()
        {
            try
            {
                // The imported properties stay null until composition succeeds, so this must run
                // before the instance is used. A failure is logged and rethrown, so no
                // half-composed updater is returned.
                CatalogManager.Instance.ComposeParts(this);
                // Registers this importer for the From2012 type in the inherited supportedTypes
                // list.
                this.supportedTypes.Add(DataImporterType.From2012);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize BeldaTia2012Updater {0}", e);
                throw;
            }
        }

        /// <summary>
        /// Method initiated by BackgroundWorker to import data from BeldaTia2012DB to dalDB.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            using (new ActivityTracerScope(Log.Trace, "Importing data from 2012 DB", activityId))
            {
                try
                {
                    // Stop all collectors so that they are not invoked while importing!
                    status = DataImporterStatusType.InProgress;
                    // The InProgress status is stored before the collectors are stopped.
                    GeneralSettings.SetDalUpdateStatus(status);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Attempting to stop {0} collector services...", this.CollectorServices.Count());
                    foreach (Lazy<IServiceModule, ICollectorServiceMetadata> collectorService in this.CollectorServices)
                    {
                        // Reading Value creates the module if the Lazy has not created it yet, so
                        // stopping may also instantiate it.
                        collectorService.Value.Stop();
                    }

                    // Must run before CreateUpdateWorker, because the worker is built from
                    // settings as they stand at that point.
                    OverwriteDefaultDatabaseSettings();
                    updaterWorker = CreateUpdateWorker(settings.DatabaseSettings.DatabaseType);
                    // The version is read again after each step, so a database at BeldaTia2012
                    // passes through every later step in one run.
                    BeldaTiaSchemaVersion databaseVersion = updaterWorker.GetDbVersion(null);
                    if (databaseVersion == BeldaTiaSchemaVersion.BeldaTia2012)
                    {
                        // Sets the fixed part of the progress total. The SR1 step then adds one
                        // item per script task and one per activity table. For example, 5 tasks
                        // and 30 tables give 12 + 5 + 30 = 47.
                        this.itemsCount = 12;
                        UpgradeToBeldaTia2012SR1(updaterWorker);
                        databaseVersion = updaterWorker.GetDbVersion(null);
                    }

                    if (databaseVersion == BeldaTiaSchemaVersion.BeldaTia2012SR1)
                    {
                        // Keeps the total set by an earlier step. For example, a run from
                        // BeldaTia2012 stays at 12 here, not 6.
                        this.itemsCount = this.itemsCount != 0 ? this.itemsCount : 6;
                        UpgradeToBeldaTia2012R2(updaterWorker);
                        databaseVersion = updaterWorker.GetDbVersion(null);
                    }

                    if (databaseVersion == BeldaTiaSchemaVersion.BeldaTia2012R2)
                    {
                        // A run that starts at R2 begins with a total of 4. A run from an earlier
                        // version keeps its larger total.
                        this.itemsCount = this.itemsCount != 0 ? this.itemsCount : 4;
                        UpgradeToBeldaTia2012R2SR(updaterWorker);
                        databaseVersion = updaterWorker.GetDbVersion(null);
                    }

                    if (databaseVersion == BeldaTiaSchemaVersion.BeldaTia2012R2SR)
                    {
                        // A run that starts at R2SR has only the final step left, with a total of
                        // 2.
                        this.itemsCount = this.itemsCount != 0 ? this.itemsCount : 2;
                        UpgradeToBeldaTia2013(updaterWorker);
                    }

                    // Not reached after an exception, whose catch block sets ErrorOccured through
                    // SetLastError. A first step that found no database has set ErrorOccured, which
                    // stays.
                    status = status == DataImporterStatusType.ErrorOccured ? status : DataImporterStatusType.Finished;
                }
                catch (Exception exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", exception);
                    // The overridden SetLastError also sets status to ErrorOccured, so the finally
                    // block stores the failure.
                    this.SetLastError("Import data from the database failed: {0}", exception.Message);
                }
                finally
                {
                    // Restore status
                    GeneralSettings.SetDalUpdateStatus(status);

                    // Restart any collector services that have been stopped!
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Attempting to restart {0} collector services...", this.CollectorServices.Count());
                    foreach (Lazy<IServiceModule, ICollectorServiceMetadata> collectorService in this.CollectorServices)
                    {
                        // Runs even after a failed import, so each collector gets Start called,
                        // including one whose Stop threw.
                        collectorService.Value.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the BeldaTia2012 upgrade script task by task, converts the activity tables in the
        /// requested range, and marks the database as SR1. A missing database leaves the schema
        /// unchanged and sets ErrorOccured, which makes the later steps skip their work.
        /// </summary>
        private void UpgradeToBeldaTia2012SR1(DbUpdaterBase updaterWorker)
        {
            // When no database exists, no tick is counted and no connection is opened.
            if (updaterWorker.DoesDbExist())
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to import data from {0}", settings.DatabaseSettings.DatabaseName);

                // Tick that we've got a BeldaTia2012DB file!
                ++this.importedItems;

                // Initialize is called before CreateConnection in every step.
                updaterWorker.Initialize(activityId);

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        // Tick that we've initialized!
                        ++this.importedItems;

                        // Import definitions
                        string upgradeScriptResourceName = updaterWorker.GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012);
                        Stream updateStream = updaterWorker.GetScriptResourceStream(upgradeScriptResourceName);
                        List<string> taskNames = updaterWorker.GetTaskNames();

                        // One progress item is added per task, and each task ticks once below, so
                        // the counters stay balanced.
                        this.itemsCount += taskNames.Count;

                        //Store all opened streams in list so they can be closed at once in "finally" block
                        List<StreamReader> streams = new List<StreamReader>();
                        foreach (string taskName in taskNames)
                        {
                            StreamReader sqlScript = new StreamReader(updateStream);
                            updaterWorker.ExecuteTask(connection, sqlScript, taskName);
                            streams.Add(sqlScript);

                            //Tick that one task is done.
                            ++this.importedItems;
                        }
                        // The readers are closed only after all tasks have run. Each one wraps the
                        // same updateStream, and closing a StreamReader also closes the stream
                        // under it.
                        streams.ForEach(reader => reader.Close());

                        updaterWorker.ExecuteSpecificTasks(connection);

                        // Get list of activity logs
                        List<string> tableNameList = updaterWorker.GetActivityLogsTables(connection);

                        // The total is raised by every table before the loop. Each table then
                        // ticks whether it was converted or skipped, so progress still reaches the
                        // total.
                        this.itemsCount += tableNameList.Count;

                        // Import history data
                        foreach (string tableName in tableNameList)
                        {
                            // Tables outside the date range, or with a name of the wrong length,
                            // are neither converted nor added to availableDates.
                            if (IsActivityTableInRequestedRange(tableName))
                            {
                                SetExistingDate(tableName);
                                updaterWorker.AlterActivityTable(connection, tableName);
                                updaterWorker.UpdateActivityTableWithCategories(connection, tableName);
                            }

                            //Tick that one Activity Log table is done.
                            ++this.importedItems;
                        }

                        updaterWorker.CleanupActivityLogsJob(connection);

                        // Receives only the dates that SetExistingDate gathered from the tables
                        // converted above.
                        updaterWorker.PopulateActivityCategories(connection, availableDates);

                        //Tick that we are done with activities.
                        ++this.importedItems;

                        //Delete not needed table SITES_CATEGORIES
                        updaterWorker.DeleteSitesCategoriesTable(connection);

                        //Tick that we are done with deleting SITES_CATEGORIES table.
                        ++this.importedItems;

                        //Upgrade database version
                        updaterWorker.UpgradeVersion(connection, BeldaTiaSchemaVersion.BeldaTia2012SR1);

                        //Tick that database version is upgraded.
                        ++this.importedItems;
                    }
                    catch
                    {
                        // On failure the connection is terminated with false and the exception is
                        // rethrown to Import's catch block, which records the error.
                        if (updaterWorker != null)
                        {
                            updaterWorker.Terminate(connection, false);
                        }
                        throw;
                    }

                    // Reached only when every step in the try block succeeded. The final tick
                    // comes after this Terminate call.
                    updaterWorker.Terminate(connection, true);

                    //Tick that we are done with data import.
                    ++this.importedItems;
                }
            }
            else
            {
                // Schema and counters stay unchanged. The later steps see ErrorOccured and skip
                // their work.
                this.status = DataImporterStatusType.ErrorOccured;
            }
        }

        private void UpgradeToBeldaTia2012R2(DbUpdaterBase updaterWorker)
        {
            // Skips the step when an earlier step found no database.
            if (this.status != DataImporterStatusType.ErrorOccured)
            {
                updaterWorker.Initialize(activityId);

                //Tick that updater worker is initilized
                ++this.importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        updaterWorker.UpgradeDBToSr2(connection);

                        //Tick that database script is executed
                        ++this.importedItems;

                        // The version is raised only after UpgradeDBToSr2 has completed, so a
                        // failed script leaves the stored version unchanged.
                        updaterWorker.UpgradeVersion(connection, BeldaTiaSchemaVersion.BeldaTia2012R2);
                    }
                    catch (Exception)
                    {
                        if (updaterWorker != null)
                        {
                            updaterWorker.Terminate(connection, false);
                        }

                        throw;
                    }

                    updaterWorker.Terminate(connection, true);
                }
            }
        }

        private void UpgradeToBeldaTia2012R2SR(DbUpdaterBase updaterWorker)
        {
            if (this.status != DataImporterStatusType.ErrorOccured)
            {
                updaterWorker.Initialize(activityId);
                ++this.importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        // The structure change and the version update both sit in the try block.
                        // The tick below is counted only when both succeed.
                        updaterWorker.UpgradeDbStructureToBeldatia2012R2SR(connection);
                        updaterWorker.UpgradeVersion(connection, BeldaTiaSchemaVersion.BeldaTia2012R2SR);
                    }
                    catch (Exception)
                    {
                        if (updaterWorker != null)
                        {
                            updaterWorker.Terminate(connection, false);
                        }

                        throw;
                    }

                    ++this.importedItems;
                    updaterWorker.Terminate(connection, true);
                }
            }
        }

        private void UpgradeToBeldaTia2013(DbUpdaterBase updaterWorker)
        {
            if (this.status != DataImporterStatusType.ErrorOccured)
            {
                updaterWorker.Initialize(activityId);

                //Tick that updater worker is initilized
                ++this.importedItems;

                using (IDbConnection connection = updaterWorker.CreateConnection())
                {
                    try
                    {
                        // The version is set to BeldaTia2013 only after the structure upgrade
                        // returns, matching the order of the earlier steps.
                        updaterWorker.UpgradeDbStructureToBeldatia2013(connection);

                        //Tick that database script is executed
                        ++this.importedItems;

                        updaterWorker.UpgradeVersion(connection, BeldaTiaSchemaVersion.BeldaTia2013);
                    }
                    catch (Exception)
                    {
                        if (updaterWorker != null)
                        {
                            updaterWorker.Terminate(connection, false);
                        }

                        throw;
                    }

                    updaterWorker.Terminate(connection, true);
                }
            }
        }

        /// <summary>
        /// Every database type other than Firebird gets the SQL worker.
        /// </summary>
        DbUpdaterBase CreateUpdateWorker(DatabaseType databaseType)
        {
            if (databaseType == DatabaseType.Firebird)
            {
                return new FirebirdUpdaterWorker(settings);
            }
            else
            {
                return new SqlUpdaterWorker(settings);
            }
        }

        void OverwriteDefaultDatabaseSettings()
        {
            // The stored settings are used only when the caller gave neither an embedded path nor
            // a database name. Otherwise the caller's settings are kept as they are.
            if (string.IsNullOrEmpty(settings.DatabaseSettings.EmbededDatabasePath) && string.IsNullOrEmpty(settings.DatabaseSettings.DatabaseName))
            {
                DatabaseSettings databaseSettings = GeneralSettings.GetDatabaseSettings();

                // The password is fetched separately and copied into the settings object before it
                // replaces the current ones.
                databaseSettings.Password = GeneralSettings.GetDatabasePassword();
                settings.DatabaseSettings = databaseSettings;
            }
        }

        protected override void SetLastError(string error, params object[] args)
        {
            base.SetLastError(error, args);
            // Any error reported through this method also sets status to ErrorOccured, which makes
            // the remaining upgrade steps skip.
            status = DataImporterStatusType.ErrorOccured;
        }

        private DateTime? ExtractDateFromTableName(string tableName)
        {
            tableName = tableName.Trim();

            // After trimming, only names of exactly 23 characters are treated as dated. Any other
            // length returns null.
            if (tableName.Length != 23)
            {
                return null;
            }

            // Takes the last 10 characters, such as "2012-05-14" after a 13-character prefix. If
            // they are not a yyyy-MM-dd date, ParseExact throws, and the exception propagates out
            // of the SR1 step into Import's catch.
            string strDate = tableName.Substring(13);

            return DateTime.ParseExact(strDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private bool IsActivityTableInRequestedRange(string tableName)
        {
            DateTime? tableDate = ExtractDateFromTableName(tableName);

            if (!tableDate.HasValue)
            {
                return false;
            }

            // A missing StartDate or EndDate leaves that side open, and both bounds are inclusive.
            // For example, a start of 2012-05-01, no end and a table date of 2012-05-14 gives
            // true.
            if ((settings.StartDate ?? DateTime.MinValue) <= tableDate.Value && tableDate.Value <= (settings.EndDate ?? DateTime.MaxValue))
            {
                return true;
            }

            return false;
        }

        private void SetExistingDate(string activityTableName)
        {
            DateTime? activityTableDate = ExtractDateFromTableName(activityTableName);

            // Extract date and add to available dates.
            if (activityTableDate.HasValue)
            {
                // Called only for tables already found to be in range, so a date is collected only
                // when it parsed there.
                availableDates.Add(activityTableDate.Value);
            }
        }
    }
}
