/*
 * A column holding an expression, an alias and a value to use when the expression is null; the
 * base receives the expression before the alias.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public class NullReplacementColumn : ColumnBase
    {
        public string ReplacementValue { get; private set; }

        public NullReplacementColumn(string alias, string checkExpression, string replacementValue)
            : base(checkExpression, alias)
        {
            ReplacementValue = replacementValue;
        }
    }
}
