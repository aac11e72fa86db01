/*
 * Firebird form of the UPDATE statement. Update.PrepareCommand calls these overrides in order to
 * write the table, the SET list and the WHERE clause into one builder, and the constraints also
 * add their parameters to the command.
 */
using System.Text;
using System.Data.Common;
using Comparison = BeldaTia.Dal.QueryBuilder.Comparison;

namespace BeldaTia.Dal.Firebird
{
    internal class FBUpdate : BeldaTia.Dal.QueryBuilder.Update
    {
        public FBUpdate() : base() { }

        public FBUpdate(string tableName) : base(tableName) { }

        public FBUpdate(string tableName, string alias) : base(tableName, alias) { }


        protected override void SqlAddTable(StringBuilder builder)
        {
            builder.AppendFormat("UPDATE {0}", this.table.Name);
            if (!string.IsNullOrEmpty(this.table.Alias))
            {
                builder.AppendFormat(" AS {0}", this.table.Alias);
            }
            builder.Append("\n\t");
        }

        
        /// <summary>
        /// Values from AddSetter are written verbatim as SQL, not bound. Each pair ends with a
        /// comma, and the last comma is then removed; Validate has already made sure there is at
        /// least one setter. Example: setters A=1 and B='T' give SET  A = 1, B = 'T'.
        /// </summary>
        protected override void SqlAddSetters(StringBuilder builder)
        {
            builder.Append("\nSET ");
            foreach(var columnToSet in this.newValues.Keys)
            {
                builder.AppendFormat(" {0} = {1},", columnToSet, this.newValues[columnToSet]);
            }
            builder.Remove(builder.Length - 1, 1);
            builder.Append("\n\t");
        }

        
        /// <summary>
        /// One index is shared by all constraints, so their parameter names never collide. Only the
        /// first constraint is flagged as first, so it gets no leading AND/OR.
        /// </summary>
        protected override void SqlAddConstraints(DbCommand command, StringBuilder builder)
        {
            if (this.constraints.Count > 0)
            {
                builder.Append("\nWHERE ");
                int index = 0;
                for (int i = 0; i < this.constraints.Count; i++)
                {
                    FBCommandHelper.SqlAddConstraint(command, builder, this.constraints[i], (i == 0), ref index);
                }
            }
        }

        /// <summary>
        /// Wraps T or F in single quotes, so AddSetter(bool) yields a SQL string literal.
        /// </summary>
        protected override string GetBoolean(bool boolValue)
        {
            return string.Format("'{0}'", FBCommandHelper.GetBoolean(boolValue));
        }
    }
}
