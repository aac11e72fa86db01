/*
 * UserSurfTimeCalculator fills a given Select with the sum of a precalculated surf time column
 * over the filter's date range, restricted by the filter's included and excluded user ids. By
 * default it reads the user surf time table, and the four-argument constructor points it at
 * another table with the same columns. SurfTimeCalculator holds no state and does nothing.
 */
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class SurfTimeCalculator
    {
        public SurfTimeCalculator()
        {
        }
    }

    class UserSurfTimeCalculator
    {
        private string tableName;
        private string userIdColumnName;
        private string dateColumnName;
        private string surfTimeColumName;

        public UserSurfTimeCalculator()
        {
            this.tableName = DbNames.TableUserSurfTime;
            this.userIdColumnName = DbNames.ColumnUserSurfTimeUserId;
            this.dateColumnName = DbNames.ColumnUserSurfTimeDate;
            this.surfTimeColumName = DbNames.ColumnUserSurfTimeSurfTime;
        }

        /// <summary>
        /// The argument order is table, user id column, surf time column, date column, so the surf
        /// time column comes before the date column.
        /// </summary>
        public UserSurfTimeCalculator(string tableName, string userIdColumnName, string userSurtTimeSurfTimeColumnName, string userSurfTimeDate)
        {
            this.tableName = tableName;
            this.userIdColumnName = userIdColumnName;
            this.dateColumnName = userSurfTimeDate;
            this.surfTimeColumName = userSurtTimeSurfTimeColumnName;
        }

        /// <summary>
        /// The sum is labelled with the shared surf time result name, the same name
        /// DefaultSurfTimeCalculator uses.
        /// </summary>
        public void ComputeSelectForSurfTime(Select select, DataFilter filter)
        {
            select.AddAggregator(this.surfTimeColumName, DbNames.ResultColumnSurfTime).Sum();
            select.From(this.tableName);
            select.Where(this.dateColumnName).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            // The last argument of AddIdsFilterToSelect is true for the include list and false for
            // the exclude list. Each filter is added only when the filter object has that part.
            if (filter.Include != null)
            {
                QueryHelper.AddIdsFilterToSelect(this.userIdColumnName, filter.Include.UserIds, select, true, true);
            }
            if (filter.Exclude != null)
            {
                QueryHelper.AddIdsFilterToSelect(this.userIdColumnName, filter.Exclude.UserIds, select, true, false);
            }
        }


    }
}
