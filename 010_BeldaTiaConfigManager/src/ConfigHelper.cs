using System;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;

using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Reads and writes string item/value pairs in the Config table. Bools are stored as
    /// "Enabled"/"Disabled".
    /// </summary>
    static class ConfigHelper
    {
        #region "Config Methods"
        /// <summary>
        /// Gets the value for the specified config item.
        /// If the item does not exist, the default value
        /// is returned and, moreover, this default value
        /// is inserted in the config table.
        /// </summary>
        /// <param name="item">the item whose value should be returned</param>
        /// <returns>a String representing the item value</returns>
        public static string GetItemValue(string item)
        {
            // A null or empty item is rejected before any database access.
            if (string.IsNullOrEmpty(item))
            {
                throw new ArgumentException("item parameter value cannot be null or empty");
            }
            object result = null;
            try
            {
                result = ConfigurationDbHelper.ExecuteScalar(@"select [value] from Config where [item]=@item", new SQLiteParameter("@item", item));
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get value for item {0}. {1}", item, ex);
                throw;
            }

            // When there is no row for the item, its default is inserted and returned. If no
            // default exists, an ArgumentException is thrown.
            if (result != null)
            {
                return result.ToString();
            }
            try
            {
                return InsertAndRetrieveItemDefault(item);
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to insert default value for item {0}. {1}", item, ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the integer value for a specified config item.
        /// </summary>
        /// <param name="item">the item for which the integer value should be retrieved</param>
        /// <returns>an int representing the item value</returns>
        public static int GetItemIntValue(string item)
        {
            // TryParse sets val to 0 on failure, so a non-numeric value returns 0, not -1.
            int val = -1;
            string itemValue = GetItemValue(item);
            int.TryParse(itemValue, out val);
            return val;
        }
        /// <summary>
        /// Gets the long value for a specified config item.
        /// </summary>
        /// <param name="item">the item for which the long value should be retrieved</param>
        /// <returns>a long value representing the item value</returns>
        public static long GetItemLongValue(string item)
        {
            // As with the int version, a non-numeric value returns 0.
            long val = -1;
            string itemValue = GetItemValue(item);
            long.TryParse(itemValue, out val);
            return val;
        }

        /// <summary>
        /// Gets the bool value for a specific item
        /// </summary>
        public static bool GetItemBoolValue(string item)
        {
            if (string.IsNullOrEmpty(item))
            {
                throw new ArgumentException("item parameter value cannot be null or empty");
            }
            string itemValue = GetItemValue(item);
            try
            {
                // Only "Enabled", in any letter case, is true. Every other value is false.
                return "Enabled".Equals(itemValue, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (FormatException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Item value '{0}' conversion to bool has failed (value is a string that does not equal TrueString or FalseString). {1}", itemValue, ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the config value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set</param>
        /// <returns>boolean indicating success or failure</returns>
        public static bool SetItemValue(string item, string value)
        {
            try
            {
                // An update that matches no row does not insert one. The method returns true
                // either way.
                ConfigurationDbHelper.ExecuteNonQuery(@"update Config set [Value]= @value where [Item] = @item", new SQLiteParameter("@value", value), new SQLiteParameter("@item", item));
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set value {0} for item {1}. {2}", value, item, ex);
                throw;
            }
            return true;
        }


        /// <summary>
        /// Sets the config int value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set (int)</param>
        /// <returns>a bool indicating success or failure</returns>
        public static bool SetItemIntValue(string item, int value)
        {
            return SetItemValue(item, value.ToString());
        }

        public static bool SetItemLongValue(string item, long value)
        {
            return SetItemValue(item, value.ToString());
        }

        /// <summary>
        /// Sets the config bool value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set (bool)</param>
        /// <returns>a bool indicating success or failure</returns>
        public static bool SetItemBoolValue(string item, bool value)
        {
            // Writes the same text that GetItemBoolValue compares against.
            return SetItemValue(item, value ? "Enabled" : "Disabled");
        }

        public static EngineAutoUpdateSettings GetAntivirusUpdateSettings(string id)
        {
            EngineAutoUpdateSettings autoUpdate = null;
            // The id is matched case-insensitively. Flags in this table are stored as
            // "True"/"False", unlike the Config table's "Enabled"/"Disabled".
            string query =
                "SELECT check_hours, check_for_updates, notify_updates_success FROM tb_AntivirusEngines WHERE lower(id) = lower(@id)";
            IList<EngineAutoUpdateSettings> result =
                ConfigurationDbHelper.ReadData(
                    dataReader =>
                    new EngineAutoUpdateSettings
                    {
                        Enabled = dataReader["check_for_updates"].ToString()
                            .Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase),
                        NotifySuccessfullUpdates = dataReader["notify_updates_success"].ToString()
                            .Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase),
                        CheckInterval = dataReader.GetInt32("check_hours")
                    }, query, new SQLiteParameter[] { new SQLiteParameter("@id", id) });
            if (result.Count > 0)
            {
                autoUpdate = result[0];
            }
            else
            {
                // When no engine row exists, the defaults are returned and nothing is written.
                autoUpdate = CreateDefaultEngineAutoUpdate();
            }

            return autoUpdate;
        }

        public static bool SetAntivirusUpdateSettings(string id, EngineAutoUpdateSettings settings)
        {
            int result =
                ConfigurationDbHelper.ExecuteNonQuery(
                    "UPDATE tb_AntivirusEngines SET check_hours = @check_hours, \r\n               check_for_updates = @check_for_updates, notify_updates_success = @notify_updates_success WHERE lower(id) = lower(@id)",
                    new SQLiteParameter("@check_hours", settings.CheckInterval),
                    new SQLiteParameter("@check_for_updates", settings.Enabled ? bool.TrueString : bool.FalseString),
                    new SQLiteParameter("@notify_updates_success", settings.NotifySuccessfullUpdates ? bool.TrueString : bool.FalseString),
                    new SQLiteParameter("@id", id)
                    );
            // False when no engine row matched the id. No row is inserted.
            return result > 0;
        }

        private static void InsertItem(string item, string value)
        {
            ConfigurationDbHelper.ExecuteNonQuery(@"insert into Config([Item],[Value]) values(@item, @value)", new SQLiteParameter("@value", value), new SQLiteParameter("@item", item));
        }

        private static string InsertAndRetrieveItemDefault(string item)
        {
            // Only items listed in Constants.ConfigTableDefaults can be created on first read.
            if (!string.IsNullOrEmpty(item) && Constants.ConfigTableDefaults.ContainsKey(item))
            {
                string value = Constants.ConfigTableDefaults[item];
                InsertItem(item, value);
                return value;
            }
            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "No value or default value could be found for item {0}", item);
            throw new ArgumentException("No value or default value could be found for item " + item);
        }

        private static EngineAutoUpdateSettings CreateDefaultEngineAutoUpdate()
        {
            // CheckInterval uses the same unit as the check_hours column.
            return new EngineAutoUpdateSettings
            {
                Enabled = true,
                NotifySuccessfullUpdates = true,
                CheckInterval = 2
            };
        }

        #endregion
    }
}
