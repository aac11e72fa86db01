/*
 * Comparison operators for constraints; SqlSelect binds Between as two parameters and writes InSet
 * or NotInSet lists inline.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public enum Comparison
    {
        Equals,
        NotEquals,
        Like,
        NotLike,
        GreaterThan,
        GreaterOrEquals,
        LessThan,
        LessOrEquals,
        Between,
        InSet,
        NotInSet
    }
}
