/*
 * Streams request and block log messages into a bulk insert as rows of a fixed column list,
 * through a minimal forward-only IDataReader. The constructor keeps only non-null messages of
 * those two types. Each Read advances one position and builds that message's row with GetRow, and
 * the typed getters, indexers and IsDBNull all read that cached row. Schema calls and byte or char
 * streaming are not supported, so a consumer has to work from FieldCount, GetName, GetOrdinal and
 * the values.
 */
namespace BeldaTia.Dal.SqlServer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Reads request messages as rows of the ActivityBulkData table, for SqlBulkCopy. The fields
    /// are the table's columns after its identity column, in order; the values are the ones
    /// SP_ADD_ACTIVITY_LOG and SP_ADD_BLOCK_LOG are given for the same message, and
    /// SP_PROCESS_ACTIVITY_BULK_DATA later adds each row the way those procedures do.
    /// </summary>
    internal class RequestMessageReader : IDataReader
    {
        /// <summary>
        /// The order must match the array GetRow builds, because GetName, GetOrdinal and the string
        /// indexer map names to row positions through this list. GetOrdinal returns -1 for a name
        /// not listed here.
        /// </summary>
        private static readonly string[] FieldNames =
        {
            "IsBlock", "DataStamp", "EndTime", "Site", "UserName", "Computer", "Category", "DomainName",
            "Reputation", "MimeType", "RealType", "IsReferral", "ActionType", "PolicyName", "PolicyType",
            "PolicyDescription", "BasicPolicyType", "VirusName", "VirusAlternateName1", "VirusAlternateName2",
            "BytesIn", "BytesOut", "FullUrl"
        };

        private readonly RequestMessage[] messages;
        /// <summary>
        /// Starts at -1 so the first Read moves to index 0.
        /// </summary>
        private int position = -1;
        /// <summary>
        /// Null before the first Read and again once Read has returned false.
        /// </summary>
        private object[] current;

        /// <summary>
        /// A null messages array throws ArgumentNullException from the LINQ Where call, while null
        /// entries inside it are dropped.
        /// </summary>
        public RequestMessageReader(RequestMessage[] messages)
        {
            // Only request and block logs are stored, as in the per-message procedures.
            this.messages = messages.Where(m => m != null && (m.Type == MessageType.RequestLog || m.Type == MessageType.BlockLog)).ToArray();
        }

        public int FieldCount
        {
            get { return FieldNames.Length; }
        }

        public bool Read()
        {
            // Stops without moving position, so calls after the end keep returning false. Because
            // current becomes null, the value getters called at that point throw
            // NullReferenceException.
            if (this.position + 1 >= this.messages.Length)
            {
                this.current = null;
                return false;
            }

            this.position++;
            this.current = GetRow(this.messages[this.position]);
            return true;
        }

        private static object[] GetRow(RequestMessage log)
        {
            bool isBlock = log.Type == MessageType.BlockLog;
            object fullUrl = DBNull.Value;
            // A path "/a" with parameters "x=1" gives "/a?x=1", and with no parameters gives "/a".
            // A null or empty path gives DBNull even when parameters exist.
            if (!string.IsNullOrEmpty(log.URLPath))
            {
                fullUrl = string.IsNullOrEmpty(log.URLParameters) ? log.URLPath : string.Format("{0}?{1}", log.URLPath, log.URLParameters);
            }

            // Only blocks that carry a threat get virus names. At most the first three reach the
            // row and missing ones become DBNull, so a single parsed name fills VirusName and
            // leaves both alternate names null.
            List<string> virusNames = isBlock && log.Threat != null ? QueryHelper.ParseVirusNames(log.Threat.Description) : new List<string>();
            Func<int, object> virusName = i => i < virusNames.Count ? (object)virusNames[i] : DBNull.Value;

            // Block rows take DataStamp from Timestamp and leave EndTime null, while request rows
            // use Start and End. For requests, MimeType keeps only the part before the first ';',
            // so "text/html; charset=utf-8" becomes "text/html", and a null type becomes an empty
            // string rather than DBNull. Policy fields are filled only for blocks with a policy,
            // with a null description stored as an empty string. An unset ActionType falls back to
            // its default value.
            return new object[]
            {
                isBlock,
                isBlock ? log.Timestamp : (object)log.Start ?? DBNull.Value,
                isBlock ? DBNull.Value : (object)log.End ?? DBNull.Value,
                (object)log.Site ?? DBNull.Value,
                (object)log.Username ?? DBNull.Value,
                (object)log.ComputerIP ?? DBNull.Value,
                (object)log.Category ?? DBNull.Value,
                (object)log.Domain ?? DBNull.Value,
                log.ReputationIndex,
                isBlock ? (object)log.MIMEType ?? DBNull.Value : (log.MIMEType ?? string.Empty).Split(';').First(),
                (object)log.RealType ?? DBNull.Value,
                log.IsReferral,
                isBlock ? QueryHelper.GetDbValueFromBlockedActionType(log.ActionType.GetValueOrDefault()) : (object)DBNull.Value,
                isBlock && log.Policy != null ? (object)log.Policy.Name : DBNull.Value,
                isBlock && log.Policy != null ? QueryHelper.GetDbValueFromPolicyType(log.Policy.Type) : (object)DBNull.Value,
                isBlock && log.Policy != null ? (object)(log.Policy.Description ?? string.Empty) : DBNull.Value,
                isBlock && log.Policy != null ? QueryHelper.GetDbValueFromBasicPolicyType(log.Policy.BasicPolicyType) : (object)DBNull.Value,
                virusName(0),
                virusName(1),
                virusName(2),
                log.BytesIn,
                log.BytesOut,
                fullUrl
            };
        }

        public object GetValue(int i)
        {
            return this.current[i];
        }

        public int GetValues(object[] values)
        {
            // Copies no more than the caller's array can hold: with 30 slots, all 23 values are
            // copied and 23 is returned.
            int count = Math.Min(values.Length, this.current.Length);
            Array.Copy(this.current, values, count);
            return count;
        }

        public bool IsDBNull(int i)
        {
            // A plain null counts as null too, although GetRow writes DBNull.Value for missing
            // values.
            return this.current[i] == null || this.current[i] is DBNull;
        }

        public string GetName(int i)
        {
            return FieldNames[i];
        }

        public int GetOrdinal(string name)
        {
            return Array.IndexOf(FieldNames, name);
        }

        public object this[int i]
        {
            get { return this.GetValue(i); }
        }

        public object this[string name]
        {
            get { return this.GetValue(this.GetOrdinal(name)); }
        }

        public Type GetFieldType(int i)
        {
            // Reports the runtime type of the current value, so one column can report different
            // types on different rows. It returns typeof(object) before the first Read, after the
            // end, and for null values.
            return this.current != null && !this.IsDBNull(i) ? this.current[i].GetType() : typeof(object);
        }

        public string GetDataTypeName(int i)
        {
            return this.GetFieldType(i).Name;
        }

        /// <summary>
        /// The getters convert with Convert rather than casting, so an Int64 byte count can be read
        /// through GetInt32 when it fits. GetGuid alone casts directly.
        /// </summary>
        public bool GetBoolean(int i) { return Convert.ToBoolean(this.GetValue(i)); }
        public byte GetByte(int i) { return Convert.ToByte(this.GetValue(i)); }
        public char GetChar(int i) { return Convert.ToChar(this.GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(this.GetValue(i)); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(this.GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(this.GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(this.GetValue(i)); }
        public Guid GetGuid(int i) { return (Guid)this.GetValue(i); }
        public short GetInt16(int i) { return Convert.ToInt16(this.GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(this.GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(this.GetValue(i)); }
        public string GetString(int i) { return Convert.ToString(this.GetValue(i)); }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }

        public int Depth
        {
            get { return 0; }
        }

        public bool IsClosed
        {
            // Read never moves position past the last index, so this becomes true only after
            // Close.
            get { return this.position >= this.messages.Length; }
        }

        public int RecordsAffected
        {
            // -1 signals that no record count applies to this reader.
            get { return -1; }
        }

        public bool NextResult()
        {
            // There is a single result set, so there is never a next one.
            return false;
        }

        public void Close()
        {
            // Moving position to the end makes every later Read return false. The row cached in
            // current is left unchanged.
            this.position = this.messages.Length;
        }

        public void Dispose()
        {
            this.Close();
        }
    }
}
