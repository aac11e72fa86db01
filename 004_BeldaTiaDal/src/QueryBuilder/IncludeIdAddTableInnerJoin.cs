/*
 * Inclusion handlers that keep only rows whose ids match values held in a second table joined into
 * the query. The abstract base adds the plain id filter and then the subclass's join; the
 * inner-join variant uses an inner join. The category variant writes a subquery over the category
 * link table into the shared command and filters through it, unless the query reads categories
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public abstract class AbstractIncludeIdAddTable<Type>: SimpleIncludeIds<Type>
    {
        protected string tableName;
        protected string idJoin;
        protected string joiningIdColumn;

        /// <summary>
        /// idColumnName, handed to the base, is the column the ids are tested against, for domains
        /// the sites table's domain id; idJoin is the main table's join column, joiningIdColumn the
        /// joined table's.
        /// </summary>
        public AbstractIncludeIdAddTable(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable)
            : base(idColumnName, idList)
        {
            this.tableName = tableName;
            this.idJoin = idColumnForJoin;
            this.joiningIdColumn = idColumnForJoinedTable;
        }

        protected abstract void JoinTable(Select select);

        #region IIncludeIds Members

        public override void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            // The caller's command is not passed on; the id filter goes first, then the join.
            base.IncludeIds(select, acceptNulls, null);
            JoinTable(select);
        }

        #endregion
    }

    public class IncludeIdAddTableInnerJoin<Type> : AbstractIncludeIdAddTable<Type>
    {
        public IncludeIdAddTableInnerJoin(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable)
            : base(tableName, idList, idColumnName, idColumnForJoin, idColumnForJoinedTable)
        {
        }
        protected override void JoinTable(Select select)
        {
            select.InnerJoin(tableName, idJoin, joiningIdColumn);
        }
    }

    public class IncludeCategoriesForEntityType : IncludeIdAddTableInnerJoin<long>
    {
        private DbProviderBase provider;
        private ITableSelector tableSelector;
        private EntityType? entityType;
        private List<long> values;

        public IncludeCategoriesForEntityType(DbProviderBase provider, ITableSelector tableSelector, EntityType? entityType,
            string tableName, string joiningColumnName, string valueColumnName, List<long> values)
            : base(tableName, values, valueColumnName, tableSelector.GetTableCategoriesIdColumnNames()[0], joiningColumnName)
        {
            this.provider = provider;
            this.tableSelector = tableSelector;
            this.entityType = entityType;
            this.values = new List<long>(values);
        }

        #region IIncludeIds Members

        public override void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            // Throws before any change to the query when no command is given, even when the join
            // path would be taken.
            if (command == null)
            {
                throw new ArgumentException("missing command for include categories");
            }

            //unless we're retrieving category data, filter categories with a subquery
            if(entityType != EntityType.Categories)
            {
                // For a null or non-category entity type, the subquery selects the link table's
                // join column restricted to the included ids.
                Select selectCategories = this.provider.GetEmptySelect();
                selectCategories.AddColumn(joiningIdColumn);
                selectCategories.From(tableName);

                QueryHelper.AddIdsFilterToSelect(idColumnName, idList, selectCategories, acceptNulls, true);

                // The subquery's parameters are numbered from the command's current parameter
                // count, after those of earlier handlers, and the command text then becomes the IN
                // set on the main table's category column.
                selectCategories.PrepareCommand(command, command.Parameters.Count);

                select.And(tableSelector.GetTableCategoriesIdColumnNames()[0])
                    .InSet(command.CommandText);
            }
            else
            {
                base.IncludeIds(select, acceptNulls, command);
            }
        }

        #endregion
    }
}
