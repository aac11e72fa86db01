/*
 * Builds and reads a two-level distribution query for websites or applications. PrepareCommand has
 * an inner finisher add its joins and columns to a select computed by ActivitySelectCalculator,
 * and renders that select into the command. The command text is then wrapped as a derived table
 * under DbNames.ResultTabel. An outer finisher, name filtering, paging and sorting complete that
 * outer select, which finally overwrites the command. GetData turns each reader row into an
 * EntityDistributionData.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    class EntityDistributionHandler : IDataHandler
    {
        protected DataFilter dataFilter;
        protected PageInfo pageInfo;
        protected SortInfo sortInfo;
        private DbProviderBase provider;

        private ITableSelector tableSelector;

        public EntityDistributionHandler(DataFilter dataFilter, PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider)
        {
            this.dataFilter = dataFilter;
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.provider = provider;
            // The activity table is aliased as ActivStat. The SQL Server inner finisher's
            // correlated subquery reads the unaliased table, so references back to the outer row
            // go through this alias.
            this.tableSelector = new AliasTableSelector(new DefaultTableSelector(), "ActivStat");
        }

        public object GetData(IDataReader reader)
        {
            List<EntityDistributionData> list = new List<EntityDistributionData>();

            // A null reader yields an empty list rather than an exception.
            if (reader == null)
            {
                return list;
            }

            while (reader.Read())
            {
                // The column index restarts at 0 for each row and is passed by ref so the reader
                // helper advances it.
                int columnNumber = 0;

                // Only the Websites data type reads website rows. Every other data type is read as
                // application rows.
                if(dataFilter.DataType == Common.Data.DataType.Websites)
                {
                    list.Add(QueryReaderHelper.ReadWebsiteDistributionData(reader, ref columnNumber));
                }
                else
                {
                    list.Add(QueryReaderHelper.ReadApplicationDistributionData(reader, ref columnNumber));
                }
            }

            return list;
        }

        public void PrepareCommand(DbCommand command)
        {
            // Only Applications maps to the application entity. Every other data type is treated
            // as Website.
            DalEntityType entity = dataFilter.DataType == Common.Data.DataType.Applications
                ? DalEntityType.Application
                : DalEntityType.Website;

            IGetEntityDistributionFinisher innerFinisher = GetEntityDistributionFinisherFactory.GetInnerFinisher(entity, provider);

            ActivitySelectCalculator selectCalculator = new ActivitySelectCalculator(
                provider,
                dataFilter,
                entity,
                tableSelector,
                new DefaultActionFiltering(),
                new IdsFilterHandlerFactory(),
                innerFinisher.GetColumns(tableSelector));

            Select innerSelect = selectCalculator.ComputeSelect(command);
            
            foreach (Join join in innerFinisher.GetJoins(tableSelector))
            {
                innerSelect.AddJoin(join);
            }

            // The inner select must be rendered here, because the next line reads
            // command.CommandText as the inner query text.
            innerSelect.PrepareCommand(command);

            Select select = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
            ResultTableSelector resultTableSelector = new ResultTableSelector();


            // Result columns are resolved through ResultTableSelector, so they refer to the
            // derived table and not to the aliased activity table.
            CompleteResultColumnsAndJoins(select, resultTableSelector, entity);

            
            NameFilteringFactory nameFilteringFactory = new NameFilteringFactory(resultTableSelector, dataFilter);
            nameFilteringFactory.AddNameFilterToSelect(select, new EntityTypeWrapperBase(entity));

            DefaultPageingBehavior pageingBehaviour = new DefaultPageingBehavior(pageInfo);
            // Paging is added before sorting. Both only attach to the select, and nothing is
            // rendered until the final PrepareCommand.
            pageingBehaviour.CompletePageing(select);
               
            EntityDistributionSorting sorting = GetEntityDistributionFinisherFactory.GetSortingBehaviour(entity);
            // The dictionary must be built before AddSort, because AddSort maps the sort key
            // through it.
            sorting.CreateSortColumnsDictionary(resultTableSelector);
            sorting.AddSort(select, sortInfo);

            // Overwrites the inner text in the command with the full outer query.
            select.PrepareCommand(command);
        }

        private void CompleteResultColumnsAndJoins(Select resultSelect, ITableSelector tableSelector, DalEntityType entity)
        {
            IGetEntityDistributionFinisher outerFinisher = GetEntityDistributionFinisherFactory.GetOuterFinisher(entity);
            
            foreach (Join join in outerFinisher.GetJoins(tableSelector))
            {
                resultSelect.AddJoin(join);
            }
            
            foreach (ISelectedColumnHandler handler in outerFinisher.GetColumns(tableSelector))
            {
                handler.ComputeSelectForColumn(resultSelect);
            }
        }

    }
}
