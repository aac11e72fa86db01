/*
 * Builds a command that lists the id and name of entities whose names appear in a given list, for
 * plain or search entity types. Both constructors copy the name list, wrap the type, and create a
 * name selector and a constraint finisher. The constraint finisher is given that copy of the list.
 * PrepareGetEntityList adds the table and columns through the wrapper, then the name constraints,
 * and writes the statement into the command.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Constructs a select statement for getting a list of details about entities
    /// </summary>
    class GetEntitiesListHandler
    {
        private DbProviderBase provider;
        private EntityTypeWrapperForEntityList entityTypeWrapper;
        private List<string> entityNamesList;

        EntityListConstraintFinisher constraintFinisher;
        EntityNameSelector nameSelector;

        public GetEntitiesListHandler(DbProviderBase provider, EntityType entityType, List<string> entityNamesList)
        {
            this.provider = provider;
            entityTypeWrapper = new EntityTypeWrapperForEntityList(entityType);
            // Copied so later changes to the caller's list do not alter the constraints; the
            // finisher holds this copy.
            this.entityNamesList = new List<string>(entityNamesList);

            nameSelector = new EntityNameSelector(new EntityTypeTableSelectorFactory());
            // The finisher's table selector is looked up by the same entity type the name selector
            // uses for its columns.
            constraintFinisher = new EntityListConstraintFinisher(entityTypeWrapper, this.entityNamesList, 
                new EntityTypeTableSelectorFactory().GetTableSelectorForEntityType(entityType));
        }

        public GetEntitiesListHandler(DbProviderBase provider, SearchEntityType searchEntityType, List<string> entityNamesList)
        {
            this.provider = provider;
            this.entityNamesList = new List<string>(entityNamesList);
            entityTypeWrapper = new EntityTypeWrapperForEntityList(searchEntityType);

            nameSelector = new EntityNameSelector(new EntityTypeTableSelectorFactory());
            constraintFinisher = new EntityListConstraintFinisher(entityTypeWrapper, this.entityNamesList, 
                new EntityTypeTableSelectorFactory().GetTableSelectorForEntityType(searchEntityType));
        }

        /// <summary>
        /// With an empty name list no constraint is added, so the command selects every row of the
        /// entity table.
        /// </summary>
        public void PrepareGetEntityList(DbCommand command)
        {
            Select select = provider.GetEmptySelect();

            //Columns to select
            entityTypeWrapper.AddEntityInfoColumnToSelect(select, nameSelector);

            //Compute constraints
            constraintFinisher.AddConstraintsToSelect(select);

            select.PrepareCommand(command);
        }
    }
}
