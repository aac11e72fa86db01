using System;
using System.Data;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Extension methods to be used within the scope of the DLL.
    /// </summary>
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Gets an Int32 value for a particular column name.
        /// </summary>
        /// <param name="dataReader">DataReader</param>
        /// <param name="name">column name</param>
        /// <returns>returns the value.</returns>
        public static int GetInt32(this IDataReader dataReader, string name)
        {
            // Database NULL becomes 0, so callers cannot tell NULL apart from a stored zero. A
            // column name that is not in the result set throws from the indexer.
            var value = dataReader[name];
            if (value != DBNull.Value)
            {
                return Convert.ToInt32(value);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets an Int64 value for a particular column name.
        /// </summary>
        /// <param name="dataReader">DataReader</param>
        /// <param name="name">column name</param>
        /// <returns>returns the value.</returns>
        public static long GetInt64(this IDataReader dataReader, string name)
        {
            // NULL becomes 0, as in GetInt32.
            var value = dataReader[name];
            if (value != DBNull.Value)
            {
                return Convert.ToInt64(value);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets DateTime value for a particular column name
        /// </summary>
        /// <param name="dataReader">DataReader</param>
        /// <param name="name">column name</param>
        /// <returns>returns the value</returns>
        public static DateTime GetDateTime(this IDataReader dataReader, string name)
        {
            var value = dataReader[name];
            if (value != DBNull.Value)
            {
                return Convert.ToDateTime(value);
            }
            else
            {
                // DateTime.MinValue stands for "no value" when the column is NULL.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets a Guid value for a particular column name
        /// </summary>
        /// <param name="dataReader">DataReader</param>
        /// <param name="name">column name</param>
        /// <returns>returns the value</returns>
        public static Guid GetGuid(this IDataReader dataReader, string name)
        {
            Guid guid = Guid.Empty;
            var value = dataReader[name];

            // A null, a database NULL and any text that does not parse all yield Guid.Empty,
            // because TryParse sets guid to Empty when it fails.
            if (value != null && value != DBNull.Value)
            {
                Guid.TryParse(value.ToString(), out guid);
            }

            return guid;
        }

        /// <summary>
        /// Gets a Boolean value for a particular column name
        /// </summary>
        /// <param name="dataReader">DataReader</param>
        /// <param name="name">column name</param>
        /// <returns>returns the value</returns>
        public static bool GetBoolean(this IDataReader dataReader, string name)
        {

            var value = dataReader[name];

            // NULL reads as false. Numbers convert as nonzero meaning true. Strings must be "True"
            // or "False" (case ignored), otherwise Convert throws FormatException.
            return value != DBNull.Value && Convert.ToBoolean(value);

        }

    }

}
