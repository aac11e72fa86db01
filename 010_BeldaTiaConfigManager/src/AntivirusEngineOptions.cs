/*
 * Reads and writes three per-engine trigger-action flags (suspicious, corrupted, hidden) in
 * tb_AntivirusEngines. The row is located by an ID string converted from the engine value. SQLite
 * errors are logged together with the engine and rethrown.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common;

namespace BeldaTia.ConfigManager
{
    internal class AntivirusEngineOptions
    {
        public AntivirusScanningEngineOptions GetAntivirusEngineOptions(AntivirusEngine engine)
        {
            var engineID = ConversionMethods.ToAntivirusEngineIDString(engine);
            try
            {
                var list = ConfigurationDbHelper.ReadData(
                    dataReader => new AntivirusScanningEngineOptions
                    {
                        IsTriggerActionForSuspiciousFilesEnabled = dataReader.GetBoolean("suspicious"),
                        IsTriggerActionForCorruptedFilesEnabled = dataReader.GetBoolean("corrupted"),
                        IsTriggerActionForHiddenFilesEnabled = dataReader.GetBoolean("hidden"),
                    }, "select suspicious, corrupted, hidden from tb_AntivirusEngines where id=@id",
                    new SQLiteParameter("@id", engineID)).ToList();

                // Single throws InvalidOperationException when the ID matches no row or several
                // rows. That exception is not a SQLiteException, so it passes through uncaught and
                // unlogged.
                return list.Single();
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to retrieve antivirus engine options for {0}. {1}", engine, ex);
                throw;
            }
        }

        public bool SetAntivirusEngineOptions(AntivirusEngine engine, AntivirusScanningEngineOptions options)
        {
            try
            {
                var engineID = ConversionMethods.ToAntivirusEngineIDString(engine);
                // Each flag is written with bool.ToString, giving "True" or "False". The result is
                // true only when exactly one row changed; an engine ID with no row yields 0 and so
                // false.
                var result = ConfigurationDbHelper.ExecuteNonQuery(@"update tb_AntivirusEngines set 
                    suspicious = @suspicious, corrupted = @corrupted, hidden = @hidden where id=@id",
                    new SQLiteParameter("@suspicious", options.IsTriggerActionForSuspiciousFilesEnabled.ToString()),
                    new SQLiteParameter("@corrupted", options.IsTriggerActionForCorruptedFilesEnabled.ToString()),
                    new SQLiteParameter("@hidden", options.IsTriggerActionForHiddenFilesEnabled.ToString()),
                    new SQLiteParameter("@id", engineID)) == 1;

                return result;
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to set antivirus engine options for {0}. {1}", engine, ex);
                throw;
            }
        }
    }
}
