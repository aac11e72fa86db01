/*
 * One ordering entry: a column name and whether it sorts ascending.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    using FirebirdSql.Data.FirebirdClient;

    public struct OrderBy
    {
        public string ColumnName;
        public Boolean Ascending;
    }
}
