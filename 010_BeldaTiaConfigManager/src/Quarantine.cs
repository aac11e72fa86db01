/*
 * Serves the quarantine list from a SQLite table: it reads the unexpired rows, filters them, sorts
 * and pages them, and groups them into per-user or per-policy counts. Filtering is done in SQL
 * through BuildWhereClause, which every read and count shares so that totals match the listed
 * rows. Sorting, paging and grouping are done in memory on the rows already read. Deleting only
 * moves a row's destruct time into the past, which hides it from every query here. Approving first
 * writes a temporary whitelist grant for each item's domain inside one transaction, then expires
 * the quarantined rows.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Linq;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.Common.Utils;

    /// <summary>
    /// Exported to MEF as the shared IQuarantine part, so importers get one instance; the class
    /// holds no fields, so calls share no state through it.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(global::BeldaTia.Common.Interfaces.IQuarantine))]
    public class Quarantine: IQuarantine
    {

        /// <summary>
        /// Returns unexpired quarantine rows that match the filter, sorted and then paged; a null
        /// filter, page or sort skips that step.
        /// </summary>
        public IEnumerable<QuarantineItem> GetQuarantineItems(ColumnFilter columnFilter, PageInfo pageInfo, Common.Data.SortInfo sortInfo)
        {
            IEnumerable<global::BeldaTia.Common.Data.QuarantineItem> quarantineItems = new List<global::BeldaTia.Common.Data.QuarantineItem>();
            try
            {
                string whereClause;
                List<System.Data.SQLite.SQLiteParameter> parameters;
                BuildWhereClause(columnFilter, out whereClause, out parameters);

                // The usernameorip column falls back to ip when user is null or empty, so UserName
                // always holds something to show and group by.
                string sql = string.Format(@"select rowid, url, filename, ip, 
                    case when  length(ifnull(user,'')) = 0 then ip else user end as usernameorip, rid, reason, inserted, destruct 
                    from quarantine {0}", whereClause);
                
                quarantineItems = QuarantineDbHelper.ReadData(dataReader => new QuarantineItem
                {
                    ID = dataReader.GetInt32("rowid"),
                    URL = dataReader["url"].ToString(),
                    FileName = dataReader["filename"].ToString(),
                    IP = dataReader["ip"].ToString(),
                    UserName = dataReader["usernameorip"].ToString(),
                    PolicyType = ConversionMethods.Int32ToQuarantinePolicyType(dataReader.GetInt32("rid")),
                    Reason = dataReader["reason"].ToString(),
                    InsertionDate = dataReader.GetDateTime("inserted"),
                    ExpiryDate = dataReader.GetDateTime("destruct")
                }, sql, parameters.ToArray());

                // Sorting comes before paging, so a page is a slice of the fully ordered list
                // rather than of the database order.
                quarantineItems = SortQuarantineItems(quarantineItems, sortInfo);
                if(pageInfo != null)
                {
                    // StartRecord is 1-based: StartRecord 21 with RecordCount 10 skips 20 rows and
                    // returns rows 21 to 30.
                    quarantineItems = quarantineItems.Skip(pageInfo.StartRecord-1).Take(pageInfo.RecordCount);
                }

            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                // Only SQLite errors are logged here, and they are rethrown; other exceptions pass
                // up unlogged.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve quarantine items. {0}", sqlLiteEx);
                throw;
            }

            return quarantineItems;
        }

        /// <summary>
        /// Builds the shared filter SQL and its parameters; the clause always starts by limiting
        /// rows to those whose destruct time is still in the future, and each set filter field adds
        /// one more "and" condition.
        /// </summary>
        private static void BuildWhereClause(ColumnFilter columnFilter, out string whereClause, out List<System.Data.SQLite.SQLiteParameter> parameters)
        {
            whereClause = " where destruct > @datetimenow";
            // The "s" format gives yyyy-MM-ddTHH:mm:ss text, whose text order is time order, so
            // the destruct comparison works on stored text in the same format.
            parameters = new List<System.Data.SQLite.SQLiteParameter> { new System.Data.SQLite.SQLiteParameter("@datetimenow", DateTime.Now.ToString("s")) };

            if(columnFilter != null && !string.IsNullOrEmpty(columnFilter.UserName))
            {
                // Matches the user when one is stored, or the ip when user is empty, mirroring how
                // usernameorip is built in the select.
                whereClause += @" and (( length(ifnull(user,'')) = 0 and ip=@usernameorip ) or user=@usernameorip)";
                parameters.Add(new System.Data.SQLite.SQLiteParameter("usernameorip", columnFilter.UserName));
            }
            if(columnFilter != null && columnFilter.PolicyType.HasValue)
            {
                whereClause += @" and rid=@policyType";
                parameters.Add(new System.Data.SQLite.SQLiteParameter("policyType", columnFilter.PolicyType.Value.QuarantinePolicyTypeToInt32()));
            }
            if(columnFilter != null && !string.IsNullOrEmpty(columnFilter.NameFilter))
            {
                // Same user-or-ip rule as the UserName filter, but as a substring match; a
                // NameFilter of "bob" becomes the pattern "%bob%".
                whereClause += @" and (( length(ifnull(user,'')) = 0 and ip like @likeusernameorip ) or user like @likeusernameorip)";
                parameters.Add(new System.Data.SQLite.SQLiteParameter("@likeusernameorip", "%" + columnFilter.NameFilter + "%"));
            }
            if(columnFilter != null && columnFilter.DateRange != null)
            {
                // date() drops the time of day on both sides, so rows inserted at any time on the
                // start or end day are included.
                whereClause += @" and date(@startDate) <= date(inserted) and date(inserted) <= date(@endDate)";
                parameters.Add(new System.Data.SQLite.SQLiteParameter("@startDate", columnFilter.DateRange.Start.ToString("s")));
                parameters.Add(new System.Data.SQLite.SQLiteParameter("@endDate", columnFilter.DateRange.End.ToString("s")));
            }
        }

        /// <summary>
        /// Counts the rows GetQuarantineItems would return before paging, using the same where
        /// clause so the two agree.
        /// </summary>
        public int GetQuarantineItemsCount(global::BeldaTia.Common.Data.ColumnFilter columnFilter)
        {
            try
            {

                string whereClause;
                List<System.Data.SQLite.SQLiteParameter> parameters;
                BuildWhereClause(columnFilter, out whereClause, out parameters);
                string sql = string.Format(@"select count(0) from quarantine {0}", whereClause);

                object result = QuarantineDbHelper.ExecuteScalar(sql, parameters.ToArray());
                return Convert.ToInt32(result);
            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve quarantine items. {0}", sqlLiteEx);
                throw;
            }
        }

        /// <summary>
        /// Groups the matching unexpired rows by user-or-ip name or by policy type and counts each
        /// group in total and per policy type.
        /// </summary>
        public IEnumerable<FilterItem> GetFilterItems(ColumnFilter columnFilter, PageInfo pageInfo, Common.Data.SortInfo sortInfo, FilterGroupByColumn groupByColumn)
        {
            IEnumerable<FilterItem> filterItems = new List<FilterItem>();

            // Reads every matching row with no paging or sorting, since grouping needs all of
            // them; paging applies to the groups afterwards.
            var quarantineItems = GetQuarantineItems(columnFilter, null, null);

            filterItems =
                quarantineItems
                .GroupBy(qi =>
                {
                    switch (groupByColumn)
                    {
                        case FilterGroupByColumn.UserName: return qi.UserName;
                        case FilterGroupByColumn.PolicyType: return qi.PolicyType.ToString();
                        // ToList below runs the grouping at once, so an unsupported groupByColumn
                        // throws from this method rather than later during enumeration.
                        default: throw new ArgumentOutOfRangeException("Invalid Quarantine FilterGroupByColumn value - " + groupByColumn);
                    }
                })
                .Select(g => new FilterItem
                    {
                        Name = g.Key,
                        Quarantined = g.Count(),
                        Security = g.Count(qi => qi.PolicyType == PolicyType.Security),
                        Filter = g.Count(qi => qi.PolicyType == PolicyType.Filter),
                        Download = g.Count(qi => qi.PolicyType == PolicyType.Download)
                    })
                .ToList();

            filterItems = SortFilterItems(filterItems, sortInfo);

            if (pageInfo != null)
            {
                filterItems = filterItems.Skip(pageInfo.StartRecord - 1).Take(pageInfo.RecordCount);
            }

            return filterItems;
        }

        /// <summary>
        /// Returns the number of groups, not rows, by building the full unpaged group list and
        /// counting it.
        /// </summary>
        public int GetFilterItemsCount(Common.Data.ColumnFilter columnFilter, Common.Data.FilterGroupByColumn groupByColumn)
        {
            IEnumerable<FilterItem> filterItems = GetFilterItems(columnFilter, null, null, groupByColumn);
            return filterItems.Count();
        }

        /// <summary>
        /// Soft delete: the rows stay in the table but are expired, so they drop out of every query
        /// here. A null or empty list returns true without touching the database.
        /// </summary>
        public bool DeleteQuarantineItems(List<int> itemIDs)
        {
            if (itemIDs == null || itemIDs.Count == 0)
                return true;
            try
            {
                MarkQuarantineItemsAsExpired(itemIDs);
            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to delete quarantine items with IDs: {0}. {1}",
                    itemIDs != null ? string.Join(", ", itemIDs) : "null", sqlLiteEx);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Collects the ids of all rows that are still unexpired and expires them in one update;
        /// rows already expired are left as they are.
        /// </summary>
        public bool DeleteAllQuarantineItems()
        {
            List<int> ids = null;
            try
            {
                ids = QuarantineDbHelper.ReadData(dataReader => dataReader.GetInt32("rowid"), "select rowid from quarantine where destruct > @datetimenow", new System.Data.SQLite.SQLiteParameter("@datetimenow", DateTime.Now.ToString("s")) ).ToList();
                MarkQuarantineItemsAsExpired(ids);
            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to delete all quarantine items. {0}", sqlLiteEx);
                throw;
            }
            return true;
        }



        /// <summary>
        /// Whitelists each chosen item for the given time, or for General_Temp_Whitelist_Hours from
        /// now when until is null, then expires the quarantined rows. A null or empty list returns
        /// true at once.
        /// </summary>
        public bool ApproveQuarantineItems(List<int> itemIDs, DateTime? until)
        {
            if (itemIDs == null || itemIDs.Count == 0)
                return true;
            // Ids that are not among the unexpired rows are dropped here, so they get no grant.
            List<global::BeldaTia.Common.Data.QuarantineItem> selectedQuarantineItems = GetQuarantineItems(null, null, null).Where(item => itemIDs.Contains(item.ID)).ToList();

            System.Data.SQLite.SQLiteConnection connection = null;
            System.Data.SQLite.SQLiteTransaction transaction = null;
            try
            {
                connection = new System.Data.SQLite.SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                // All grants share one serializable transaction on the configuration database, so
                // a failure rolls back every grant written so far.
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                DateTime temporaryWhitelistedItemsExpiration = default(DateTime);
                if (until.HasValue)
                {
                    temporaryWhitelistedItemsExpiration = until.Value;
                }
                else
                {
                    // With a setting of 24, a grant made now runs until 24 hours from now.
                    temporaryWhitelistedItemsExpiration =
                        DateTime.Now.AddHours(ConfigHelper.GetItemIntValue("General_Temp_Whitelist_Hours"));
                }

                foreach (global::BeldaTia.Common.Data.QuarantineItem item in selectedQuarantineItems)
                {
                    AddQuarantineItemToTempWhitelist(item, temporaryWhitelistedItemsExpiration, connection, transaction);
                }

                // Expiring the rows comes after all grants are written and before the commit.
                MarkQuarantineItemsAsExpired(itemIDs);
                transaction.Commit();
            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to approve quarantine items with IDs: {0}. {1}",
                    itemIDs != null ? string.Join(", ", itemIDs) : "null", sqlLiteEx);
                if (transaction != null)
                {
                    // The rollback undoes the whitelist grants in this transaction; the error is
                    // then rethrown to the caller.
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                if (connection != null)
                {
                    // Closing in finally releases the connection on success and on any exception,
                    // not only SQLite ones.
                    connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the ids of all unexpired rows and hands them to ApproveQuarantineItems, which
        /// reads the rows again to get their details.
        /// </summary>
        public bool ApproveAllQuarantineItems(DateTime? until)
        {
            List<int> ids = null;
            try
            {
                ids = QuarantineDbHelper.ReadData(dataReader => dataReader.GetInt32("rowid"), "select rowid from quarantine where destruct > @datetimenow", new System.Data.SQLite.SQLiteParameter("@datetimenow", DateTime.Now.ToString("s"))).ToList();
            }
            catch (System.Data.SQLite.SQLiteException sqlLiteEx)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to approve all quarantine items. {0}", sqlLiteEx);
                throw;
            }
            return ApproveQuarantineItems(ids, until);
        }



        /// <summary>
        /// Sets destruct to ten seconds before now for the given rowids, so the "destruct &gt; now"
        /// test used elsewhere excludes them at once.
        /// </summary>
        private void MarkQuarantineItemsAsExpired(List<int> itemIDs)
        {
            string sql = string.Format("update quarantine set [destruct] = @expiry where [rowid] in ( {0} )", string.Join(",", itemIDs));
            QuarantineDbHelper.ExecuteNonQuery(sql, new System.Data.SQLite.SQLiteParameter("@expiry", DateTime.Now.AddSeconds(-10).ToString("s")));
        }

        /// <summary>
        /// Gives the item's user, or its ip when no user was recorded, temporary access to the
        /// item's whole domain. An unexpired grant for the same name, type and access has its ttl
        /// replaced; otherwise a new grant is inserted.
        /// </summary>
        private void AddQuarantineItemToTempWhitelist(global::BeldaTia.Common.Data.QuarantineItem quarantineItem, DateTime temporaryWhitelistedItemsExpiration, System.Data.SQLite.SQLiteConnection connection, System.Data.SQLite.SQLiteTransaction transaction)
        {
            string cmdSelectGrantInfo = @"select count(*) from tb_WhitelistTempItems where grant_name=@grant_name and 
                grant_type=@grant_type and access=@access and datetime(ttl) > datetime(@datetimenow)";

            string cmdInsertGrantInfo = @"insert into tb_WhitelistTempItems(grant_name, grant_type, access, ttl) 
                values(@grant_name, @grant_type, @access, @ttl)";

            string cmdUpdateGrantInfo = @"update tb_WhitelistTempItems set ttl=@ttl where grant_name=@grant_name 
                and grant_type=@grant_type and access=@access and datetime(ttl) > datetime(@datetimenow)";

            string grant_name, grant_type;
            bool shouldUpdate = false;
            string dateTimeNow = DateTime.Now.ToString("s");

            // The grant covers the domain as a wildcard: if UrlParser reports the domain as
            // example.com, access is "*.example.com".
            string access = "*." + new UrlParser(quarantineItem.URL).Domain;
            // UserName equals IP when the user column was empty, since the select substitutes the
            // ip; such items are granted by ip.
            if (quarantineItem.UserName.Equals(quarantineItem.IP, StringComparison.InvariantCultureIgnoreCase))
            {
                grant_name = quarantineItem.IP;
                grant_type = "ip";
            }
            else
            {
                grant_name = quarantineItem.UserName;
                grant_type = "user";
            }


            using (System.Data.SQLite.SQLiteCommand cmdSelect = new System.Data.SQLite.SQLiteCommand(cmdSelectGrantInfo, connection, transaction))
            {
                cmdSelect.Parameters.AddWithValue("@grant_name", grant_name);
                cmdSelect.Parameters.AddWithValue("@grant_type", grant_type);
                cmdSelect.Parameters.AddWithValue("@access", access);
                cmdSelect.Parameters.AddWithValue("@grant_type", grant_type);
                cmdSelect.Parameters.AddWithValue("@datetimenow", dateTimeNow);

                SQLiteDbHelper.LogCommandInfo("ExecuteScalar ", cmdSelect);
                // Any unexpired matching grant means update rather than insert, so repeated
                // approvals extend one grant instead of adding duplicates.
                shouldUpdate = (Convert.ToInt32(cmdSelect.ExecuteScalar()) > 0);
            }

            if (shouldUpdate)
            {
                // The update sets the new ttl on every unexpired grant that matches, which may
                // move the expiry earlier as well as later.
                using (System.Data.SQLite.SQLiteCommand cmdUpdate = new System.Data.SQLite.SQLiteCommand(cmdUpdateGrantInfo, connection, transaction))
                {
                    cmdUpdate.Parameters.AddWithValue("@grant_name", grant_name);
                    cmdUpdate.Parameters.AddWithValue("@grant_type", grant_type);
                    cmdUpdate.Parameters.AddWithValue("@access", access);
                    cmdUpdate.Parameters.AddWithValue("@ttl", temporaryWhitelistedItemsExpiration.ToString("s"));
                    cmdUpdate.Parameters.AddWithValue("@datetimenow", dateTimeNow);
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmdUpdate);
                    cmdUpdate.ExecuteNonQuery();
                }
            }
            else
            {
                // Expired grants for the same name are not matched by the count, so a fresh row is
                // inserted beside them.
                using (System.Data.SQLite.SQLiteCommand cmdInsert = new System.Data.SQLite.SQLiteCommand(cmdInsertGrantInfo, connection, transaction))
                {
                    cmdInsert.Parameters.AddWithValue("@grant_name", grant_name);
                    cmdInsert.Parameters.AddWithValue("@grant_type", grant_type);
                    cmdInsert.Parameters.AddWithValue("@access", access);
                    cmdInsert.Parameters.AddWithValue("@ttl", temporaryWhitelistedItemsExpiration.ToString("s"));
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmdInsert);
                    cmdInsert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Orders items by the chosen column in the requested direction; a null sortInfo keeps the
        /// database order and an unsupported column throws.
        /// </summary>
        private IEnumerable<QuarantineItem> SortQuarantineItems(IEnumerable<QuarantineItem> quarantineItems, SortInfo sortInfo)
        {
            if(sortInfo != null)
            {
                switch(sortInfo.SortColumn)
                {
                    case SortColumns.Time:
                        quarantineItems = SortByDirection(quarantineItems, sortInfo.SortDirection, qi => qi.InsertionDate);
                        break;
                    case SortColumns.Name:
                        quarantineItems = SortByDirection(quarantineItems, sortInfo.SortDirection, qi => qi.UserName);
                        break;
                    case SortColumns.PolicyType:
                        quarantineItems = SortByDirection(quarantineItems, sortInfo.SortDirection, qi => qi.PolicyType);
                        break;
                    case SortColumns.URL:
                        quarantineItems = SortByDirection(quarantineItems, sortInfo.SortDirection, qi => qi.URL);
                        break;
                    case SortColumns.UserName:
                        quarantineItems = SortByDirection(quarantineItems, sortInfo.SortDirection, qi => qi.UserName);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Invalid QuarantineItem SortColumn value - " + sortInfo.SortColumn);
                }
            }
            return quarantineItems;
        }

        /// <summary>
        /// Orders grouped counts by name or by one of the count columns; a null sortInfo keeps the
        /// grouping order and an unsupported column throws.
        /// </summary>
        private IEnumerable<FilterItem> SortFilterItems(IEnumerable<FilterItem> filterItems, SortInfo sortInfo)
        {
            if (sortInfo != null)
            {
                switch (sortInfo.SortColumn)
                {
                    case SortColumns.Name:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Name);
                        break;
                    case SortColumns.Quarantined:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Quarantined);
                        break;
                    case SortColumns.Security:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Security);
                        break;
                    case SortColumns.Filter:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Filter);
                        break;
                    case SortColumns.Download:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Download);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Invalid FilterItem SortColumn value - " + sortInfo.SortColumn);
                }
            }
            return filterItems;
        }

        /// <summary>
        /// Picks OrderBy or OrderByDescending from the direction; None is treated as ascending and
        /// any other value throws. Both LINQ sorts are stable, so ties keep their incoming order.
        /// </summary>
        private IOrderedEnumerable<TSource> SortByDirection<TSource, TKey>(IEnumerable<TSource> filterItems, SortOrder sortDirection, Func<TSource, TKey> keySelector)
        {
            IOrderedEnumerable<TSource> orderedEnumerable = null;

            switch (sortDirection)
            {
                case SortOrder.None:
                    orderedEnumerable = filterItems.OrderBy(keySelector);
                    break;
                case SortOrder.Ascending:
                    orderedEnumerable = filterItems.OrderBy(keySelector);
                    break;
                case SortOrder.Descending:
                    orderedEnumerable = filterItems.OrderByDescending(keySelector);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Invalid FilterItem SortDirection value - " + sortDirection);
            }
            return orderedEnumerable;
        }


    }
}
