/*
 * Reads and rewrites category-related rows so that duplicate category ids can be merged into one
 * id. All work goes through one connection and one transaction given at construction, and every
 * command is enlisted in that transaction. The class runs statements but never commits or rolls
 * back. Most query text comes from SqlStatements, which must be assigned before the query methods
 * are called. Each of the three statistics tables has a Get method that returns rows grouped by a
 * key, plus Update and Delete methods that rewrite or remove given rows through OR-joined WHERE
 * clauses built from their key columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using BeldaTia.Common.Helpers;
using Constants = BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade.CategoriesUpgraderConstants;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    internal class CategoriesUpgraderDatabaseAccess : ICategoriesUpgraderDatabaseAccess
    {
        /// <summary>
        /// Every command in this class is created on this connection and bound to this transaction,
        /// so later reads see the uncommitted writes made earlier in the same transaction.
        /// </summary>
        protected IDbConnection connection;
        protected IDbTransaction transaction;
        
        /// <summary>
        /// Null until assigned. Most query methods dereference it, so calling them first ends in a
        /// NullReferenceException.
        /// </summary>
        public CategoryUpgraderSqlStatements SqlStatements { get; set; }
        
        private IDatabaseObjectsValidator DatabaseObjectsValidator { get; set; }

        
        /// <summary>
        /// The fields are stored before validation runs. With the Firebird and SQL Server
        /// validators in this document, a null or wrong-provider connection or transaction throws
        /// ArgumentException, and no instance is returned.
        /// </summary>
        public CategoriesUpgraderDatabaseAccess(IDbConnection connection, IDbTransaction transaction, IDatabaseObjectsValidator databaseObjectsValidator)
        {
            this.connection = connection;
            this.transaction = transaction;
            this.DatabaseObjectsValidator = databaseObjectsValidator;
            
            ValidateDbConnectionAndTransaction();
        }

        protected void ValidateDbConnectionAndTransaction()
        {
            DatabaseObjectsValidator.ValidateConnection(connection);
            DatabaseObjectsValidator.ValidateTransaction(transaction);
        }

        /// <summary>
        /// Returns one dictionary per row, with keys "Name" (trimmed string) and "ID" (int), in the
        /// order the reader yields them. Any ordering comes from the SQL assigned to
        /// SelectIdAndNameFromCategoriesTableOrderedById.
        /// </summary>
        public List<Dictionary<string, object>> GetCategoriesIdAndName()
        {
            var result = new List<Dictionary<string, object>>( );

            using ( IDbCommand command = connection.CreateCommand() )
            {
                command.CommandText = SqlStatements.SelectIdAndNameFromCategoriesTableOrderedById;
                command.Transaction = transaction;

                using ( IDataReader reader = command.ExecuteReader( ) )
                {
                    while ( reader.Read() )
                    {
                        var name = reader.GetString ( "Name" ).Trim( );
                        var id = reader.GetInt32 ( "ID" );
                        result.Add ( new Dictionary<string, object> { { "Name", name }, { "ID", id } } );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills placeholder {0} with the table name "Categories" and collects column 0 of each row
        /// as a string. Unlike the other readers here, it does not trim the values.
        /// </summary>
        public IEnumerable<string> GetWebGradeCategoryNames()
        {
            var result = new List<string>( );

            using ( IDbCommand command = connection.CreateCommand() )
            {
                command.CommandText = string.Format(SqlStatements.FormatForSelectCategoryNameInCategoriesTable, "Categories" );
                command.Transaction = transaction;

                using ( IDataReader reader = command.ExecuteReader( ) )
                {
                    while ( reader.Read() )
                    {
                        result.Add ( reader.GetString( 0 ) );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Null or empty input does nothing. The input is copied to a list first, so a lazy
        /// sequence is enumerated only once. One command is reused, with only CommandText changing
        /// between statements. An exception stops the remaining statements and leaves the earlier
        /// ones executed but uncommitted.
        /// </summary>
        public void ExecuteStatements(IEnumerable<string> statements)
        {
            var statementList = statements == null? null : statements.ToList();
            if ( statementList == null || statementList.Count == 0 )
                return;

            using ( IDbCommand command = connection.CreateCommand() )
            {
                command.Transaction = transaction;
                
                foreach( var statement in statementList )
                {
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }

        #region ActivityLogsUpgrade

        /// <summary>
        /// Each name is trimmed, so both dialect queries yield bare names that can be passed as {0}
        /// to the later formats.
        /// </summary>
        public IEnumerable<string> GetActivityLogsTableNames()
        {
            var result = new List<string>();

            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = SqlStatements.SelectActivityLogsTableNamesQuery;

                using (IDataReader reader = command.ExecuteReader())
                {
                    while( reader.Read() )
                    {
                        result.Add ( reader.GetString(0).Trim() );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads ID and the three columns named in Constants.CategoryIdColumnsNames, which needs at
        /// least three entries, from the given table. With the dialect formats in this document,
        /// only rows where at least two of those columns are equal come back.
        /// </summary>
        public List<Dictionary<string, object>> GetCategoryIdColumnsFromActivityLogsTable(string activityLogsTableName)
        {
            var result = new List<Dictionary<string, object>>();

            using ( var command = connection.CreateCommand() )
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForSelectCategoryIdFields, activityLogsTableName, 
                                                        Constants.CategoryIdColumnsNames[0], Constants.CategoryIdColumnsNames[1], Constants.CategoryIdColumnsNames[2] );
                                                
                using ( var reader = command.ExecuteReader() )
                {
                    while ( reader.Read() )
                    {
                        // Indexes 1 to 3 match the SELECT order ID, {1}, {2}, {3}. A NULL is
                        // reported as -1, so a row (5, 12, NULL, 12) yields ID 5 with values 12,
                        // -1, 12.
                        int contentCategory = reader.IsDBNull(1) ? -1 : reader.GetInt32(Constants.CategoryIdColumnsNames[0]);
                        int customActionCategory = reader.IsDBNull(2) ? -1 : reader.GetInt32(Constants.CategoryIdColumnsNames[1]);
                        int customURLCategory = reader.IsDBNull(3) ? -1 : reader.GetInt32(Constants.CategoryIdColumnsNames[2]);
                        
                        result.Add( new Dictionary<string, object> { { "ID", reader.GetInt32("ID") },
                                                                     { Constants.CategoryIdColumnsNames[0], contentCategory },
                                                                     { Constants.CategoryIdColumnsNames[1], customActionCategory },
                                                                     { Constants.CategoryIdColumnsNames[2], customURLCategory } } );
                    }
                }
            }

            return result;
        }

        #endregion

        #region ActivityStatisticsUpgrade

        /// <summary>
        /// Returns ActivityCategories rows whose category id is in ids, grouped by
        /// ActivityStatisticsId. With fewer than two ids it returns an empty dictionary without
        /// querying.
        /// </summary>
        public Dictionary<int, List<ActivityCategoriesData>> GetActivityCategoriesData(List<int> ids)
        {
            var result = new Dictionary<int, List<ActivityCategoriesData>>();

            if(ids.Count <= 1)
                return result;

            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;

                var sqlComm = new StringBuilder();
                // The OR list is appended directly after the formatted select, so that format must
                // end where a condition can follow.
                sqlComm.AppendFormat(SqlStatements.FormatForSelectAllFromActivityCategoriesTable, "ActivityCategories");

                string whereClause = CreateWhereForCategoryIdField(ids, "CATEGORYID");
                if(string.IsNullOrEmpty(whereClause)) 
                    return result;
                
                sqlComm.Append(whereClause);

                command.CommandText = sqlComm.ToString();

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int id = reader.GetInt32("ActivityStatisticsId");
                        List<ActivityCategoriesData> activityCategoryList;
                        // The first row for an ActivityStatisticsId creates its list, and later
                        // rows with the same id append to it.
                        if (!result.TryGetValue(id, out activityCategoryList))
                        {
                            activityCategoryList = new List<ActivityCategoriesData>();
                            result.Add(id, activityCategoryList);
                        }
                        
                        activityCategoryList.Add(new ActivityCategoriesData
                        {
                            ActivityStatisticsId = id,
                            CategoryId = reader.GetInt32("CategoryID"),
                            Hits = reader.GetInt64("Hits"),
                            Download = reader.GetInt64("Download"),
                            Upload = reader.GetInt64("Upload")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Joins one equality per id with " OR ". For example, ids [4, 9] with "CategoryID" give
        /// "CategoryID = 4 OR CategoryID = 9". An empty list gives an empty string, which callers
        /// treat as nothing to do.
        /// </summary>
        private static string CreateWhereForCategoryIdField(IReadOnlyList<int> ids, string fieldName)
        {
            var whereClause = new StringBuilder();
            for (int i = 0; i < ids.Count; i++)
            {
                whereClause.AppendFormat("{0} = {1}", fieldName, ids[i]);
                if (i < ids.Count - 1)
                    whereClause.Append(" OR ");
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Removes all given rows in one DELETE whose condition ORs their (ActivityStatisticsId,
        /// CategoryID) pairs. An empty list issues no statement.
        /// </summary>
        public void DeleteFromActivityCategories(List<ActivityCategoriesData> dataToDelete)
        {
            string whereClause = CreateWhereForActivityCategories(dataToDelete);
            if(string.IsNullOrEmpty(whereClause))
                return;
            
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForDeleteFromActivityCategories, "ActivityCategories", whereClause );
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each row gets its Hits, Download and Upload rewritten and is matched by its current
        /// ActivityStatisticsId and CategoryId. When the row's CategoryId differs from id, the same
        /// statement also moves it to id. For example, row (10, 7) with id 3 becomes "UPDATE
        /// ActivityCategories SET CategoryID = 3, Hits = h, Download = d, Upload = u WHERE
        /// ActivityStatisticsId = 10 AND CategoryID = 7".
        /// </summary>
        public void UpdateActivityCategories(List<ActivityCategoriesData> dataToUpdate, int id)
        {
            if(dataToUpdate.Count == 0)
                return;

            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                foreach (var data in dataToUpdate)
                {
                    string subQuery = string.Format("Hits = {0}, Download = {1}, Upload = {2}", data.Hits, data.Download, data.Upload);
                    if (data.CategoryId != id)
                        subQuery = string.Format("CategoryID = {0}, {1}", id, subQuery);

                    command.CommandText =
                          string.Format("UPDATE {0} SET {1} WHERE ActivityStatisticsId = {2} AND CategoryID = {3}",
                                        "ActivityCategories", subQuery,
                                        data.ActivityStatisticsId, data.CategoryId);

                    command.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Appends "(ActivityStatisticsId = a AND CategoryID = c) OR " for each row, then drops the
        /// last " OR ". For example, rows (10, 7) and (11, 7) give "(ActivityStatisticsId = 10 AND
        /// CategoryID = 7) OR (ActivityStatisticsId = 11 AND CategoryID = 7)". No rows give an
        /// empty string.
        /// </summary>
        private static string CreateWhereForActivityCategories(IEnumerable<ActivityCategoriesData> data)
        {
            var whereClause = new StringBuilder();
            foreach (var dataToDelete in data)
                whereClause.AppendFormat("(ActivityStatisticsId = {0} AND CategoryID = {1}) OR ", dataToDelete.ActivityStatisticsId, dataToDelete.CategoryId);

            string result = whereClause.ToString();
            if (result.EndsWith(" OR "))
                result = result.Substring(0, result.Length - 4); // remove the last OR
            return result;
        }
        #endregion

        #region CategoriesStatisticsUpgrade

        /// <summary>
        /// Returns CategoriesStatistics rows whose CategoryID is in ids, grouped by the Date read
        /// from each row. Rows share a group only when their DateTime values are equal. Empty ids
        /// give an empty dictionary without querying.
        /// </summary>
        public Dictionary<DateTime, List<CategoriesStatisticsData>> GetCategoriesStatisticsData(List<int> ids)
        {
            var result = new Dictionary<DateTime, List<CategoriesStatisticsData>>();
            
            string whereClause = CreateWhereForCategoryIdField(ids, "CategoryID" );
            if(string.IsNullOrEmpty(whereClause))
                return result;
            
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForSelectAllFromCategoriesStatisticsTableWithWhere, 
                                                    "CategoriesStatistics", whereClause);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        List<CategoriesStatisticsData> dayOfData;
                        DateTime date = reader.GetDateTime("Date");
                        if (!result.TryGetValue(date, out dayOfData))
                        {
                            dayOfData = new List<CategoriesStatisticsData>();
                            result.Add(date, dayOfData);
                        }
                        
                        dayOfData.Add(new CategoriesStatisticsData
                        {
                            Date = date,
                            CategoryId = reader.GetInt32("CategoryID"),
                            Blocks = reader.GetInt64("Blocks"),
                            Hits = reader.GetInt64("Hits"),
                            Download = reader.GetInt64("Download"),
                            Upload = reader.GetInt64("Upload")
                        });
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// {0} receives the table name and {1} the OR-joined per-row condition.
        /// </summary>
        public void DeleteFromCategoriesStatistics(List<CategoriesStatisticsData> dataToDelete)
        {
            string whereClause = CreateWhereForCategoriesStatistics(dataToDelete);
            if(string.IsNullOrEmpty(whereClause))
                return;
            
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForDeleteFromCategoriesStatistics, "CategoriesStatistics", whereClause );
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Formats one dialect term per row from its day (Date.Date, with the time dropped) and
        /// CategoryId. It then strips the trailing " OR " that the dialect terms shown here end
        /// with.
        /// </summary>
        private string CreateWhereForCategoriesStatistics(IEnumerable<CategoriesStatisticsData> data)
        {
            var whereClause = new StringBuilder();
            foreach (var dataToDelete in data)
                whereClause.AppendFormat(SqlStatements.FormatForWhereForCategoriesStatistics, dataToDelete.Date.Date, dataToDelete.CategoryId);

            string result = whereClause.ToString();
            if (result.EndsWith(" OR "))
                result = result.Substring(0, result.Length - 4); // remove the last OR
            return result;
        }

        /// <summary>
        /// Same scheme as UpdateActivityCategories, with Blocks added to the rewritten counters.
        /// Rows are matched by day and original CategoryId, and moved to id when theirs differs.
        /// </summary>
        public void UpdateCategoriesStatistics( List<CategoriesStatisticsData> dataToUpdate, int id)
        {
            if(dataToUpdate.Count == 0)
                return;
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                foreach (var data in dataToUpdate)
                {
                    string subQuery = string.Format("Blocks = {0}, Hits = {1}, Download = {2}, Upload = {3}", 
                                                    data.Blocks, data.Hits, data.Download, data.Upload);
                    if(data.CategoryId != id)
                        subQuery = string.Format("CategoryID = {0}, {1}", id, subQuery);

                    command.CommandText =
                            string.Format(SqlStatements.FormatForUpdateCategoryStatistics, "CategoriesStatistics", subQuery, 
                                            data.Date.Date, data.CategoryId);

                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region UserCategorySurfTimeUpgrade

        /// <summary>
        /// Returns UserCategorySurfTime rows whose CategoryID is in ids, grouped by their Date.
        /// Empty ids give an empty result without querying.
        /// </summary>
        public Dictionary<DateTime, List<UserCategorySurfTimeData>> GetUserCategorySurfTimeData(List<int> ids)
        {
            var result = new Dictionary<DateTime, List<UserCategorySurfTimeData>>();
            
            string whereClause = CreateWhereForCategoryIdField(ids, "CategoryID" );
            if(string.IsNullOrEmpty(whereClause))
                return result;
            
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForSelectAllFromUserCategorySurfTimeTableWithWhere, 
                                                "UserCategorySurfTime", whereClause);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        List<UserCategorySurfTimeData> dayOfData;
                        DateTime date = reader.GetDateTime("Date");
                        if (!result.TryGetValue(date, out dayOfData))
                        {
                            dayOfData = new List<UserCategorySurfTimeData>();
                            result.Add(date, dayOfData);
                        }
                        
                        dayOfData.Add(new UserCategorySurfTimeData
                        {
                            Date = date,
                            UserId = reader.GetInt32("UserID"),
                            CategoryId = reader.GetInt32("CategoryID"),
                            SurfTime = reader.GetInt64("SurfTime")
                        });
                    }
                }
            }

            return result;
        }

        public void DeleteFromUserCategorySurfTime(List<UserCategorySurfTimeData> dataToDelete)
        {
            string whereClause = CreateWhereForUserCategorySurfTime(dataToDelete);
            if(string.IsNullOrEmpty(whereClause))
                return;
            
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format(SqlStatements.FormatForDeleteFromUserCategorySurfTime, "UserCategorySurfTime", whereClause);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each term also carries UserId, since a row here is keyed by day, user and category.
        /// </summary>
        private string CreateWhereForUserCategorySurfTime(IEnumerable<UserCategorySurfTimeData> data)
        {
            var whereClause = new StringBuilder();
            foreach (var dataToDelete in data)
                whereClause.AppendFormat(SqlStatements.FormatForWhereForUserCategorySurfTime, dataToDelete.Date.Date, dataToDelete.UserId, dataToDelete.CategoryId);

            string result = whereClause.ToString();
            if (result.EndsWith(" OR "))
                result = result.Substring(0, result.Length - 4); // remove the last OR
            return result;
        }

        /// <summary>
        /// Rewrites SurfTime and, when CategoryId differs from id, moves the row to id. The row is
        /// matched through placeholders {2} day, {3} UserId and {4} original CategoryId.
        /// </summary>
        public void UpdateUserCategorySurfTime( List<UserCategorySurfTimeData> dataToUpdate, int id)
        {
            if(dataToUpdate.Count == 0)
                return;
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                foreach (var data in dataToUpdate)
                {
                    string subQuery = string.Format("SurfTime = {0}", data.SurfTime);
                    if (data.CategoryId != id)
                        subQuery = string.Format("CategoryID = {0}, {1}", id, subQuery);

                    command.CommandText =
                          string.Format(SqlStatements.FormatForUpdateUserCategorySurfTime, "UserCategorySurfTime", subQuery, 
                                            data.Date.Date, data.UserId, data.CategoryId);
                                           
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
