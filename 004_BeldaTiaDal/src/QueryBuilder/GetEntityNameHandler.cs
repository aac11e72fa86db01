/*
 * Builds a command that reads the name of one entity, of plain or search type, by its id. The
 * constructors wrap the type and store the id and a name selector. PrepareGetEntityName lets the
 * selector add the name column, table and id test to an empty select, then writes the command.
 */
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handles creation of select statement to get the name of an entity
    /// </summary>
    class GetEntityNameHandler
    {
        private EntityTypeWrapperBase entityTypeWrapper;
        private long id;
        private DbProviderBase provider;
        /// <summary>
        /// Set by every constructor, either to the default EntityNameSelector or to the selector
        /// passed to the second constructor.
        /// </summary>
        IEntityNameSelector nameSelector = null;
        
        public GetEntityNameHandler(DbProviderBase provider, EntityType entityType, long id)
        {
            this.entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            this.id = id;
            nameSelector = new EntityNameSelector(new EntityTypeTableSelectorFactory());
            this.provider = provider;
        }

        /// <summary>
        /// Accepts any IEntityNameSelector in place of the default one; this overload takes only a
        /// plain EntityType.
        /// </summary>
        public GetEntityNameHandler(DbProviderBase provider, EntityType entityType, long id, IEntityNameSelector nameSelector)
        {
            this.entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            this.id = id;
            this.nameSelector = nameSelector;
            this.provider = provider;
        }

        public GetEntityNameHandler(DbProviderBase provider, SearchEntityType entityType, long id)
        {
            this.entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            this.id = id;
            nameSelector = new EntityNameSelector(new EntityTypeTableSelectorFactory());
            this.provider = provider;
        }

        public void PrepareGetEntityName(DbCommand command)
        {
            Select select = provider.GetEmptySelect();
            // The wrapper overload picks the plain or search table from what the wrapper holds.
            nameSelector.AddParametersToSelect(select, entityTypeWrapper, id);
            select.PrepareCommand(command);
        }
    }
}
