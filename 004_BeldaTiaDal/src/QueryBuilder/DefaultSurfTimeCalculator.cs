/*
 * Fallback surf time query that selects the constant 0 as the surf time column from the user surf
 * time table, so every returned row carries zero whatever the filter. The provider is used only to
 * obtain an empty Select.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    class DefaultSurfTimeCalculator : ISurfTimeSelectCalculator
    {
        DbProviderBase provider;

        public DefaultSurfTimeCalculator(DbProviderBase provider)
        {
            this.provider = provider;
        }

        public Select ComputeSelectForSurfTime(DbCommand command)
        {
            Select select = this.provider.GetEmptySelect();
            select.AddColumn("0", DbNames.ResultColumnSurfTime);
            select.From(DbNames.TableUserSurfTime);
            return select;
        }
    }
}
