/*
 * Exclusion handlers that remove ids found through a second table joined into the query. The
 * abstract base applies the plain id exclusion and then calls the subclass's join; the inner-join
 * variant uses an inner join. The category variant instead writes a subquery over the category
 * link table into the shared command and excludes through it, unless the query reads categories
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;	
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public abstract class AbstractExcludeIdAddTable<Type>: SimpleExcludeIds<Type>
    {
        protected string tableName;
        protected string idJoin;
        protected string joiningIdColumn;

        /// <summary>
        /// idColumnName, handed to the base, is the column the ids are tested against, for domains
        /// the sites table's domain id; idJoin is the main table's join column, joiningIdColumn the
        /// joined table's.
        /// </summary>
        public AbstractExcludeIdAddTable(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable, bool acceptNulls)
            : base(idColumnName, idList, acceptNulls)
        {
            this.tableName = tableName;
            this.idJoin = idColumnForJoin;
            this.joiningIdColumn = idColumnForJoinedTable;
        }

        protected abstract void JoinTable(Select select);

        #region IIncludeIds Members

        public override void ExcludeIds(Select select, DbCommand command = null)
        {
            // The id filter goes first and the join second; the command is not passed on.
            base.ExcludeIds(select);
            JoinTable(select);
        }

        #endregion
    }

    public class ExcludeIdAddTableInnerJoin<Type> : AbstractExcludeIdAddTable<Type>
    {
        public ExcludeIdAddTableInnerJoin(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable, bool acceptNulls)
            : base(tableName, idList, idColumnName, idColumnForJoin, idColumnForJoinedTable, acceptNulls)
        {
        }
        protected override void JoinTable(Select select)
        {
            select.InnerJoin(tableName, idJoin, joiningIdColumn);
        }
    }

    public class ExcludeCategoriesForEntityType : ExcludeIdAddTableInnerJoin<long>
    {
        private DbProviderBase provider;
        private ITableSelector tableSelector;
        private EntityType? entityType;
        private List<long> values;

        /// <summary>
        /// Joins on the first category id column the selector lists, and never accepts nulls.
        /// </summary>
        public ExcludeCategoriesForEntityType(DbProviderBase provider, ITableSelector tableSelector, EntityType? entityType,
            string tableName, string joiningColumnName, string valueColumnName, List<long> values)
            : base(tableName, values, valueColumnName, tableSelector.GetTableCategoriesIdColumnNames()[0], joiningColumnName, false)
        {
            this.provider = provider;
            this.tableSelector = tableSelector;
            this.entityType = entityType;
            this.values = new List<long>(values);
        }

        #region IIncludeIds Members

        public override void ExcludeIds(Select select, DbCommand command = null)
        {
            if (command == null)
            {
                throw new ArgumentException("missing command for exclude categories");
            }

            //unless we're retrieving category data, filter categories with a subquery
            if (entityType != EntityType.Categories)
            {
                // A null or non-category entity type takes this path: the subquery selects the
                // link table's join column, limited by the excluded category ids.
                Select selectCategories = this.provider.GetEmptySelect();
                selectCategories.AddColumn(joiningIdColumn);
                selectCategories.From(tableName);

                QueryHelper.AddIdsFilterToSelect(idColumnName, idList, selectCategories, acceptNulls, false);

                // The subquery's parameters are numbered from the command's current count, after
                // those of earlier handlers, and the command text then becomes the IN set on the
                // main table's category column.
                selectCategories.PrepareCommand(command, command.Parameters.Count);

                select.And(tableSelector.GetTableCategoriesIdColumnNames()[0])
                    .InSet(command.CommandText);
            }
            else
            {
                base.ExcludeIds(select, command);
            }
        }

        #endregion
    }
}
