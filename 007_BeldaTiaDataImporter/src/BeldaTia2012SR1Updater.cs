/*
 * Upgrades an existing database to schema version 5. It first stops every imported collector
 * service and, if no database location is configured, loads the database settings and password
 * from general settings. It then picks a Firebird or SQL Server worker and reads the schema
 * version. It runs the base import for versions below 4, then upgrades the schema and stamps
 * version 5. The shared base fields status, importedItems, itemsCount and workerIsDone report
 * progress, and the services are restarted in the finally block whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Diagnostics;
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
  
namespace BeldaTia.DataImporter
{
  // This class does a simple upgrade to 2012 SR2 model.
  internal class BeldaTia2012SR1Updater : BeldaTia2012Updater
  {
    /// <summary>
    /// Identifies this import in the trace scope and is passed to the worker's Initialize.
    /// </summary>
    static readonly Guid activityId = new Guid("EC73073F-8215-4543-8CB3-7B806C2A5E7C");
    const string firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8;";
    /// <summary>
    /// Set once per Import run to a Firebird or SQL worker, depending on the configured database
    /// type.
    /// </summary>
    DbUpdaterBase updaterWorker;

    /// <summary>
    /// Every collector service is stopped before the upgrade and started again afterwards.
    /// </summary>
    [ImportMany]
    IEnumerable<Lazy<IServiceModule, ICollectorServiceMetadata>> CollectorServices { get; set; }

    [Import]
    IGeneralSettings GeneralSettings { get; set; }

    [Import]
    IStartupTasksAlerter StartupAlerterSettings { get; set; }

    readonly List<DateTime>       availableDates = new List<DateTime>();

    public BeldaTia2012SR1Updater()
    {
    }

    protected override void Import(object sender, DoWorkEventArgs e)
    {
      using (new ActivityTracerScope(Log.Trace, "Importing data from 2012 SR1 DB", activityId))
      {
        try
        {
          sr1Updating = true;
          // Four progress steps in total; this method advances importedItems three times, and the
          // base import may account for more.
          itemsCount = 4;
          status = DataImporterStatusType.InProgress;
          GeneralSettings.SetDalUpdateStatus(status);
          workerIsDone.Reset();
          
          // Count() is evaluated again when restarting, so the same services are enumerated both
          // times.
          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Attempting to stop {0} collector services...", CollectorServices.Count());
          foreach (var item in CollectorServices)
          {
            item.Value.Stop();
          }

          // Read DB Settings from persistent storage 
          if (String.IsNullOrEmpty(settings.DatabaseSettings.EmbededDatabasePath) && String.IsNullOrEmpty(settings.DatabaseSettings.DatabaseName))
          {
            // The password is read separately from the settings object and attached before the
            // settings replace the defaults.
            var dbSettings = GeneralSettings.GetDatabaseSettings();
            dbSettings.Password = GeneralSettings.GetDatabasePassword();
            settings.DatabaseSettings = dbSettings;
          }

          // Marks the update as pending at startup before any schema change begins.
          StartupAlerterSettings.SetDalUpdatePending(true);
          GeneralSettings.SetDalUpdateStatus(status);

          if (settings.DatabaseSettings.DatabaseType == DatabaseType.Firebird)
          {
            updaterWorker = new FirebirdUpdaterWorker(settings);
          }
          else
          {
            updaterWorker = new SqlUpdaterWorker(settings);
          }

          if (updaterWorker.DoesDbExist())
          {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to import data from {0}", settings.DatabaseSettings.DatabaseName);

            // Connect to database
            var schemaVersion = CheckDbVersion();
            // The version check counts as the first completed step.
            ++importedItems;

            // Import data only from 2012 SR1
            if (schemaVersion < 4)
            {
              // CheckDbVersion returns -1 for a missing DBVersion table and -2 for an empty one,
              // so both also run the base import.
              base.Import(sender, e);
            }

            // The base import may report that no source database exists, and then the SR2 upgrade
            // is skipped.
            if (status != DataImporterStatusType.NoSourceDatabase)
            {
              updaterWorker.Initialize(activityId);
              ++importedItems;

              using (var conn = updaterWorker.CreateConnection())
              {
                try
                {
                  updaterWorker.UpgradeDBToSr2(conn);
                  ++importedItems;

                  // The version is stamped only after UpgradeDBToSr2 returns without throwing.
                  updaterWorker.UpgradeVersion(conn, 5);
                }
                catch (Exception)
                {
                  if (updaterWorker != null)
                  {
                    // On failure the worker ends with false and the exception is rethrown to the
                    // outer handler, which records it as the last error.
                    updaterWorker.Terminate(conn, false);
                  }
                  throw;
                }

                // Reached only when both the upgrade and the version stamp succeeded.
                updaterWorker.Terminate(conn, true);
              }

              status = DataImporterStatusType.Success;
            }
          }
          else
          {
            status = DataImporterStatusType.NoSourceDatabase;
          }

          // Signals waiting callers only on the paths where no exception reached the outer catch.
          workerIsDone.Set();
        }
        catch (Exception ex)
        {
          Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", ex);
          SetLastError("Import data from the database failed: {0}", ex.Message);
        }
        finally
        {
          // Persists the final status whether the run succeeded, failed or found no database.
          GeneralSettings.SetDalUpdateStatus(status);

          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Attempting to restart {0} collector services...", CollectorServices.Count());
          foreach (var item in CollectorServices)
          {
            item.Value.Start();
          }
        }
      }
    }

    /// <summary>
    /// Reads SchemaVersion as text and parses it, so a value of "4" returns 4. A non-numeric value
    /// throws a FormatException that is not caught here.
    /// </summary>
    private int CheckDbVersion()
    {
      // Opens a short-lived connection of the configured type, separate from the worker's
      // connection.
      using (var cn = settings.DatabaseSettings.DatabaseType == DatabaseType.Firebird ? (DbConnection)GetFirbirdConnection() : GetSqlConnection())
      {
        cn.Open();
        using (var cmd = cn.CreateCommand())
        {
          cmd.CommandText = "SELECT SchemaVersion FROM DBVersion";
          try
          {
            using (var reader = cmd.ExecuteReader())
            {
              if (reader.Read())
              {
                var tmp = reader.GetString(0);
                return Int32.Parse(tmp);
              }

              return -2;
            }
          }
          catch (DbException)
          {
            // We ignore errors - there is no DBVersion table
            return -1;
          }
        }
      }
    }

    /// <summary>
    /// Puts the embedded database path into the Database key of the constant connection string.
    /// </summary>
    private FbConnection GetFirbirdConnection()
    {
      var cn = new FbConnection(String.Format(firebirdConnectionString, settings.DatabaseSettings.EmbededDatabasePath));
      return cn;
    }

    /// <summary>
    /// With check set to true the catalog is master. Otherwise it is the configured database name,
    /// quoted. For Windows authentication with server srv and database Db, the result is data
    /// Source=srv;Initial Catalog="Db";Trusted_Connection=Yes.
    /// </summary>
    private string GetSqlConnectionString(bool check = false)
    {
      var connectionString = new StringBuilder();

      // Only SQL Server settings produce a string, and any other database type yields null.
      if (settings.DatabaseSettings.DatabaseType != DatabaseType.SQLServer)
      {
        return null;
      }
      
      connectionString.AppendFormat("data Source={0};", settings.DatabaseSettings.SQLServerAddress);
      if (check)
      {
        connectionString.Append("Initial Catalog=master;");
      }
      else
      {
        connectionString.AppendFormat("Initial Catalog=\"{0}\";", settings.DatabaseSettings.DatabaseName);
      }
      if (settings.DatabaseSettings.AuthentificationType == AuthentificationType.Windows)
      {
        connectionString.Append("Trusted_Connection=Yes");
      }
      else
      {
        connectionString.Append("Trusted_Connection=False;");
        // AppendKeyValuePair quotes or escapes values that contain separators, so user names and
        // passwords cannot break the string.
        DbConnectionStringBuilder.AppendKeyValuePair(connectionString, "User ID", settings.DatabaseSettings.UserName);
        connectionString.Append(";");
        DbConnectionStringBuilder.AppendKeyValuePair(connectionString, "Password", settings.DatabaseSettings.Password);
        connectionString.Append(";");
      }

      return connectionString.ToString();
    }

    /// <summary>
    /// Always targets the configured database rather than master.
    /// </summary>
    private SqlConnection GetSqlConnection()
    {
      var cn = new SqlConnection(GetSqlConnectionString(false));
      return cn;
    }
    
  }
}
