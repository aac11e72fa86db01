/*
 * Reads and writes whether each antivirus engine is switched on, kept as the state column of its
 * tb_AntivirusEngines row and found by the ID string converted from the engine value. Both methods
 * log SQLite failures as warnings and rethrow them unchanged.
 */
using System.Data.SQLite;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Whether each antivirus engine is switched on, kept in the state column of its
    /// tb_AntivirusEngines row.
    /// </summary>
    internal class AntivirusEngines
    {
        public bool GetAntivirusEngineState(AntivirusEngine engine)
        {
            var engineID = ConversionMethods.ToAntivirusEngineIDString(engine);
            try
            {
                // Single throws when no row or more than one row has this ID; that exception is
                // not a SQLiteException, so it passes through unlogged.
                return ConfigurationDbHelper.ReadData(dataReader => dataReader.GetBoolean("state"),
                    "select state from tb_AntivirusEngines where id=@id",
                    new SQLiteParameter("@id", engineID)).Single();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to retrieve antivirus engine state for {0}. {1}", engine, ex);
                throw;
            }
        }

        public bool SetAntivirusEngineState(AntivirusEngine engine, bool newState)
        {
            try
            {
                // True only when exactly one row changed, so an engine with no row gives false
                // rather than an exception.
                var engineID = ConversionMethods.ToAntivirusEngineIDString(engine);
                // Written as "True" or "False", like the other flags of the table.
                return ConfigurationDbHelper.ExecuteNonQuery("update tb_AntivirusEngines set state = @state where id=@id",
                    new SQLiteParameter("@state", newState.ToString()),
                    new SQLiteParameter("@id", engineID)) == 1;
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to set antivirus engine state for {0}. {1}", engine, ex);
                throw;
            }
        }
    }
}
