/*
 * Holds the table, id column, name column and main-table id column for one entity type. Values are
 * set only by a constructor and never change afterwards. Any value a constructor is not given is
 * an empty string rather than null.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    public class EntityTypeTableSelector
    {
        string tableName;
        string idColumnName;
        string nameColumnName;
        string mainTableIdColumnName;

        /// <summary>
        /// The getters are virtual, so a subclass can supply other names.
        /// </summary>
        public virtual string TableName
        {
            get
            {
                return tableName;
            }
        }

        public virtual string IdColumnName
        {
            get
            {
                return idColumnName;
            }
        }

        public virtual string NameColumnName
        {
            get
            {
                return nameColumnName;
            }
        }

        /// <summary>
        /// Names the column in another table that holds this entity's id, for example the search
        /// engine id column of the search term log for search engines. It is empty when the
        /// three-argument constructor is used.
        /// </summary>
        public virtual string MainTableIdColumnName
        {
            get
            {
                return mainTableIdColumnName;
            }
        }

        public EntityTypeTableSelector()
        {
            this.idColumnName = String.Empty;
            this.nameColumnName = String.Empty;
            this.tableName = String.Empty;
            this.mainTableIdColumnName = String.Empty;
        }

        public EntityTypeTableSelector(string tableName, string idColumnName, string nameColumnName)
        {
            this.tableName = tableName;
            this.idColumnName = idColumnName;
            this.nameColumnName = nameColumnName;
            this.mainTableIdColumnName = String.Empty;
        }

        public EntityTypeTableSelector(string tableName, string idColumnName, string nameColumnName, string mainTableIdColumnName)
        {
            this.tableName = tableName;
            this.idColumnName = idColumnName;
            this.nameColumnName = nameColumnName;
            this.mainTableIdColumnName = mainTableIdColumnName;
        }
    }
}
