/*
 * Shared base for the precalculated statistics behaviors. It keeps the table selector of the
 * precalculated source and gives subclasses a step that adds the entity's id and name columns to a
 * Select. The id column carries an inner join from the entity table to the source table, so
 * subclasses call AddCommonColumnsToSelect before adding their own aggregate columns.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal abstract class AbstractPrecalculatedBandwidthBehavior : IPrecalculatedEntitiesStatisticsBehavior
    {
        /// <summary>
        /// Table selector given by the subclass constructor; subclasses read their aggregate column
        /// names from it.
        /// </summary>
        protected ITableSelector tableSelector;
        private EntityTypeTableSelectorFactory entityTypeTableSelectorFactory;

        public AbstractPrecalculatedBandwidthBehavior(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
            this.entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
        }
        public abstract void AddSelectedColumnsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo);
        public abstract void AddConstraintsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo);
        
        protected void AddCommonColumnsToSelect(Select select, EntityType entityType)
        {
            // Id column, name column and table name all come from the entity type's selector.
            EntityTypeTableSelector selectorForEntityType = entityTypeTableSelectorFactory.GetTableSelectorForEntityType(entityType);
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();
            SelectedColumnHandler idCommonColumn = new SelectedColumnHandler(selectorForEntityType.IdColumnName, true);
            // Joins the entity table on its id column to the source table's id column, which
            // brings the entity table into the query for the name column added next.
            idCommonColumn.AddJoin(new InnerJoinBehavior(selectorForEntityType.IdColumnName, tableSelector.GetTableIdColumnName(), selectorForEntityType.TableName));
            selectedColumns.Add(idCommonColumn);
            selectedColumns.Add(new SelectedColumnHandler(selectorForEntityType.NameColumnName, true));
            foreach (var item in selectedColumns)
            {
                item.ComputeSelectForColumn(select);
            }
        }
    }
}
