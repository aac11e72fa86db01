/*
 * Chooses the finisher objects for the entity-distribution query. Inner finishers shape the
 * per-row select, outer finishers shape the aggregated result. The sorting behaviour takes its
 * name column from the outer finisher.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    static class GetEntityDistributionFinisherFactory
    {
        

        public static IGetEntityDistributionFinisher GetOuterFinisher(DalEntityType entity)
        {
            // Any entity other than Website gets the application finisher.
            if (entity == DalEntityType.Website)
            {
                return new WebsitesEntityDistributionFinisher();
            }
            else
            {
                return new AppsEntityDistributionFinisher();
            }
        }

        public static IGetEntityDistributionFinisher GetInnerFinisher(DalEntityType entity, DbProviderBase provider)
        {
            if (entity == DalEntityType.Website)
            {
                // SQL Server gets the finisher that builds the category list with a STUFF/FOR XML
                // subquery. Other databases get the join-based finisher that aggregates category
                // names.
                if (provider.GetDatabaseType() == DatabaseType.SqlServer)
                {
                    return new WebsitesDistributionSelectFinisherForSQL();
                }
                else
                {
                    return new WebsitesDistributionSelectFinisher();
                }
            }
            else
            {
                return new AppsDistributionSelectFinisher();
            }
        }

        public static EntityDistributionSorting GetSortingBehaviour(DalEntityType entity)
        {
            var finisher = GetOuterFinisher(entity);

            // The outer finisher is used because the inner finishers throw NotSupportedException
            // from GetNameColumn.
            return new EntityDistributionSorting(finisher.GetNameColumn());
        }

    }
}
