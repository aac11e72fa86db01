/*
 * Builds the precalculated surf time query for a table keyed by user and another entity.
 * UserSurfTimeCalculator adds the summed surf time, the table, the date range and the user id
 * filters; this class then adds an include or exclude filter on the other entity's id column.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class UserAndOtherEntitySurfTimeCalculator : ISurfTimeSelectCalculator
    {
        private string entityIdColumnName;
        UserSurfTimeCalculator userSurfTimeTableSelector;
        DataFilter filter;
        DbProviderBase provider;
        IList<long> includedIdsList;
        IList<long> excludedIdsList;


        /// <summary>
        /// The arguments after tableName are forwarded to UserSurfTimeCalculator in its order: user
        /// id column, surf time column, date column.
        /// </summary>
        public UserAndOtherEntitySurfTimeCalculator(DbProviderBase provider, string tableName, string userIdColumnName, string userSurfTimeSurfTimeColumnName, string userSurfTimeDate, string otherEntityIdColumnName, IList<long> includeIdsList, IList<long> excludeIdsList, DataFilter filter)
        {
            this.provider = provider;
            this.entityIdColumnName = otherEntityIdColumnName;
            this.userSurfTimeTableSelector = new UserSurfTimeCalculator(tableName, userIdColumnName, userSurfTimeSurfTimeColumnName, userSurfTimeDate);
            this.includedIdsList = includeIdsList;
            this.excludedIdsList = excludeIdsList;
            this.filter = filter;
        }

        public Select ComputeSelectForSurfTime(DbCommand command)
        {
            Select select = this.provider.GetEmptySelect();
            this.userSurfTimeTableSelector.ComputeSelectForSurfTime(select, filter);
            
            // The include list takes precedence: when it is non-null, the exclude list is not
            // applied. For example, includes {3, 7} with excludes {5} yields only the include
            // filter on ids 3 and 7.
            if (this.includedIdsList != null)
            {
                QueryHelper.AddIdsFilterToSelect(this.entityIdColumnName, this.includedIdsList, select, true, true);
            }
            else
            {
                QueryHelper.AddIdsFilterToSelect(this.entityIdColumnName, this.excludedIdsList, select, true, false);
            }

            return select;
        }
    }
}
