/*
 * Turns the current row of an open IDataReader into report data objects. Every helper reads
 * consecutive columns starting at the index passed by ref and leaves that index just past the last
 * column it used, so callers can chain several helpers over one row, for example entity info
 * followed by activity counts. The EntityType argument decides which columns a helper consumes and
 * how many, so the query producing the row must select its columns in the same order and number.
 */
namespace BeldaTia.Dal {
    using BeldaTia.Common.Data;
    using System.Data;

    internal class QueryReaderHelper {        
        /// <summary>
        /// Gets data from query at from selected column index.
        /// </summary>
        /// <param name="reader">The open reader.</param>
        /// <param name="column">The first column in result set.</param>
        /// <returns>
        /// An BandwidthData object.
        /// </returns>
        public static BandwidthData ReadBandwidthData(IDataReader reader, ref int column) {
            // Reads two Int64 columns, downloaded bytes then uploaded bytes; starting at column 3
            // it reads columns 3 and 4 and leaves column at 5.
            BandwidthData data = new BandwidthData();
            data.BytesDownloaded = DataUtils.ReadInt64(reader, column++);
            data.BytesUploaded = DataUtils.ReadInt64(reader, column++);

            return data;
        }

        /// <summary>
        /// Gets data from query at from selected column index.
        /// </summary>
        /// <param name="reader">The open reader.</param>
        /// <param name="type">The entity type.</param>
        /// <param name="column">The first column in result set.</param>
        /// <returns>
        /// An ActivityData object.
        /// </returns>
        public static ActivityData ReadActivityData(IDataReader reader, EntityType type, ref int column) {
            ActivityData data = new ActivityData();
            // Hit and blocked counts are read as 64-bit values and narrowed to int.
            data.HitsCount = (int)DataUtils.ReadInt64(reader, column++);
            data.BlockedCount = (int)DataUtils.ReadInt64(reader, column++);

            // For ActionType no surf-time column is consumed, and SurfTimeMinutes keeps its
            // default value.
            if (type != EntityType.ActionType) {
                // Surf Time calculation for ActionType leads to timeouts becasue of timeSpan calculation(small) in PublicRequest table
                if (reader.FieldCount > column) {
                    data.SurfTimeMinutes = (int)DataUtils.ReadInt64(reader, column++);
                } else {
                    data.SurfTimeMinutes = 0;
                }
            }

            return data;
        }

        #region Blocked

        /// <summary>
        /// Consumes only the hit-count column for most entity types, and Policy stays null. For
        /// PolicyType it also reads an Int16 policy type code and an Int32 user count, so it
        /// consumes three columns in all.
        /// </summary>
        public static BlockedData ReadBlockedPolicyData(IDataReader reader, EntityType type, ref int column) {
            BlockedData data = new BlockedData();
            data.HitsCount = (int)DataUtils.ReadInt64(reader, column++);

            if (type == EntityType.PolicyType) {
                data.Policy = new BlockedPolicyData();
                data.Policy.PolicyType = DataUtils.ParsePolicyTypeFromDbValue(DataUtils.ReadInt16(reader, column++));
                data.Policy.UsersCount = DataUtils.ReadInt32(reader, column++);
            }

            return data;
        }

        /// <summary>
        /// Always sets Action. PolicyType rows supply hits, policy count and user count (three
        /// columns). Other types supply hits plus blocked, limited, warned and warned-and-continue
        /// counts (five columns).
        /// </summary>
        public static BlockedData ReadBlockedActionData(IDataReader reader, EntityType type, ref int column) {
            BlockedData data = new BlockedData();
            data.HitsCount = (int)DataUtils.ReadInt64(reader, column++);
            data.Action = new BlockedActionData();

            if (type == EntityType.PolicyType) {
                data.Action.Policy = new BlockedDetailPolicyData();
                data.Action.Policy.PoliciesCount = DataUtils.ReadInt32(reader, column++);
                data.Action.Policy.UsersCount = DataUtils.ReadInt32(reader, column++);
            } else {
                data.Action.Entity = new BlockedActionEntityData();
                data.Action.Entity.BlockedRequestsCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Action.Entity.LimitedRequestsCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Action.Entity.WarnedRequestsCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Action.Entity.WarnedAndContinueRequestsCount = (int)DataUtils.ReadInt64(reader, column++);
            }

            return data;
        }

        /// <summary>
        /// Follows the same pattern as ReadBlockedActionData. PolicyType consumes three columns,
        /// and other types consume four: hits, then the security, filtered and download counts.
        /// </summary>
        public static BlockedData ReadBlockedPolicyTypeData(IDataReader reader, EntityType type, ref int column) {
            BlockedData data = new BlockedData();
            data.HitsCount = (int)DataUtils.ReadInt64(reader, column++);
            data.PolicyType = new BlockedPolicyTypeData();

            if (type == EntityType.PolicyType) {
                data.PolicyType.Policy = new BlockedDetailPolicyData();
                data.PolicyType.Policy.PoliciesCount = DataUtils.ReadInt32(reader, column++);
                data.PolicyType.Policy.UsersCount = DataUtils.ReadInt32(reader, column++);
            } else {
                data.PolicyType.Entity = new BlockedPolicyTypeEntityData();
                data.PolicyType.Entity.SecurityCount = (int)DataUtils.ReadInt64(reader, column++);
                data.PolicyType.Entity.FilteredCount = (int)DataUtils.ReadInt64(reader, column++);
                data.PolicyType.Entity.DownloadCount = (int)DataUtils.ReadInt64(reader, column++);
            }

            return data;
        }

        #endregion

        #region Security

        /// <summary>
        /// Unlike the blocked readers, there is no leading hit column. PolicyType reads hits and
        /// users (two columns) into Policy, and other types read four security counts into Entity,
        /// so only one of Policy and Entity is set.
        /// </summary>
        public static SecurityData ReadSecurityData(IDataReader reader, EntityType type, ref int column) {
            SecurityData data = new SecurityData();

            if (type == EntityType.PolicyType) {
                data.Policy = new SecurityDetailPolicyData();
                data.Policy.HitsCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Policy.UsersCount = DataUtils.ReadInt32(reader, column++);
            } else {
                data.Entity = new SecurityEntityData();

                data.Entity.BlockedSecurityCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Entity.InfectedCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Entity.MaliciousCount = (int)DataUtils.ReadInt64(reader, column++);
                data.Entity.PhishingCount = (int)DataUtils.ReadInt64(reader, column++);
            }

            return data;
        }

        #endregion

        #region User, Policy, Category and Host

        public static EntityInfo ReadEntityInfo(IDataReader reader, ref int column) {
            EntityInfo data = new EntityInfo();
            // The id column's runtime type is inspected because GetInt16, GetInt32 and GetInt64
            // each expect a matching stored type. A short or int id gets its own getter, and any
            // other type falls through to GetInt64.
            System.Type c = reader[column].GetType();
           
            // A NULL id means there is no entity. Both the id and name columns are skipped so that
            // later readers stay aligned, and null is returned, which callers must handle.
            if (c.Equals(typeof(System.DBNull))) {               
                column += 2;// 1st for ID and 2nd for NAME to be set on NULL
                return null;
            }

            if (c == typeof(short)) {
                data.Id = reader.GetInt16(column++);
            } else if (c == typeof(int)) {
                data.Id = reader.GetInt32(column++);
            } else {
                data.Id = reader.GetInt64(column++);
            }

            data.Name = reader.GetString(column++);
            return data;
        }

        public static EntityInfo ReadActionEntity(IDataReader reader, int rowCount, ref int column) {
            EntityInfo data = new EntityInfo();
            // Action rows carry no id column, so the caller's row counter becomes the Id. The
            // Int16 action code, parsed to its enum, gives the Name, and only one column is
            // consumed.
            data.Id = rowCount;
            data.Name = DataUtils.ParseActionTypeFromDbValue(reader.GetInt16(column++)).ToString();
            return data;
        }

        public static EntityInfo ReadPolicyTypeEntity(IDataReader reader, int rowCount, ref int column) {
            EntityInfo data = new EntityInfo();
            data.Id = rowCount;
            // Works like ReadActionEntity but parses the code as a policy type.
            data.Name = DataUtils.ParsePolicyTypeFromDbValue(reader.GetInt16(column++)).ToString();
            return data;
        }


        #endregion
        
    }
}
