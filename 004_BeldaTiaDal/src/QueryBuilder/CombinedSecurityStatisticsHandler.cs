/*
 * Specializes the combined entity handler for the Security statistic by fixing
 * StatisticInfo.Security in the base constructor call. Its override of GetActivitySelect wraps the
 * computed inner select into a derived table every time. It also resolves result columns through a
 * ResultTableSelector, regardless of entity type or precalculation. The explicit IDataHandler
 * members forward to the inherited public GetData and PrepareCommand.
 */
using System.Data;
using System.Data.Common;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class CombinedSecurityStatisticsHandler : GetCombinedEntitiesStatisticsHandler, IDataHandler
    {
        public CombinedSecurityStatisticsHandler(DalEntityType entityType, DataFilter dataFilter,
            PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider): base (entityType, StatisticInfo.Security,
            dataFilter, pageInfo, sortInfo, provider)
        {
        }
        public CombinedSecurityStatisticsHandler(DalEntityType entityType, DataFilter dataFilter,
           PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider, ITableSelector tableSelector)
           : base(entityType, StatisticInfo.Security,
           dataFilter, pageInfo, sortInfo, provider)
        {
        }

        object IDataHandler.GetData(IDataReader reader)
        {
            return GetData(reader);
        }

        void IDataHandler.PrepareCommand(DbCommand command)
        {
            PrepareCommand(command);
        }

        /// <summary>
        /// The base PrepareCommand calls this for both the primary and the secondary entity kind.
        /// The inner select is written to the command first because ComputeSelectFromInnerSelect
        /// takes its SQL from CommandText.
        /// </summary>
        protected override Select GetActivitySelect(DbCommand command, ActivitySelectCalculator selectCalculator,
            DalEntityType type, PrecalculatedEntitiesStatisticsContext context)
        {
            Select innerSelect = selectCalculator.ComputeSelect(command);
            context.GetSelectedColumns(innerSelect);
            context.AddConstraintsToSelect(innerSelect);
            Select select = null;
            ITableSelector selectedTableSelector = new ResultTableSelector();
            innerSelect.PrepareCommand(command);
            select = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);

            PrepareSelectForApplicationInfo(select, type);
            context.AddResultColumnsToSelect(select, selectedTableSelector);
            return select;
        }
    }
}
